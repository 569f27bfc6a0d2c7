using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns enemies at its spawn points while enabled: one every spawnInterval seconds, starting at
/// once, until each option has spawned its count. totalAlive counts the spawned enemies (of all
/// systems) that have not died yet.
/// </summary>
public class SpawnSystem : MonoBehaviour
{
	[Serializable]
	public class SpawnOptions
	{
		public GameObject prefab;
		public int count = 1;
	}

	public static int totalAlive = 0;

	public SpawnTimer timer;
	public List<SpawnOptions> spawnOptions = new List<SpawnOptions>();
	public Transform[] spawnPoints = new Transform[0];
	public float spawnInterval = 1.0f;

	/// <summary>Told of each enemy spawned.</summary>
	public event Action<GameObject> OnSpawned;

	int spawnedCount;
	float nextSpawn;

	void Awake()
	{
		if (timer != null)
			timer.system = this;
	}

	/// <summary>Starts over: nothing spawned yet.</summary>
	public void Reset()
	{
		spawnedCount = 0;
		nextSpawn = 0.0f;
	}

	SpawnOptions NextOption()
	{
		int passed = 0;
		foreach (SpawnOptions option in spawnOptions)
		{
			passed += option.count;
			if (spawnedCount < passed)
				return option;
		}
		return null;
	}

	void Update()
	{
		nextSpawn -= Time.deltaTime;
		if (nextSpawn > 0.0f)
			return;
		SpawnOptions option = NextOption();
		if (option == null)
			return;
		nextSpawn = spawnInterval;
		Transform point = spawnPoints.Length > 0 ? spawnPoints[spawnedCount % spawnPoints.Length] : transform;
		spawnedCount++;
		GameObject enemy = (GameObject)Instantiate(option.prefab, point.position, point.rotation);
		totalAlive++;
		ActionBase action;
		if (Globals.GetActionOnObject(enemy, out action))
			action.OnDeathEvent += () => totalAlive--;
		if (OnSpawned != null)
			OnSpawned(enemy);
	}
}
