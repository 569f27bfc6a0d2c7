using UnityEngine;

/// <summary>
/// The countdown of a spawn system (which makes itself the timer's system): while enabled it counts
/// time, and when that has passed it enables its system and stops.
/// </summary>
public class SpawnTimer : MonoBehaviour
{
	public float time = 1.0f;
	public SpawnSystem system;
	float elapsed;

	public void Reset()
	{
		elapsed = 0.0f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < time)
			return;
		enabled = false;
		system.enabled = true;
	}
}
