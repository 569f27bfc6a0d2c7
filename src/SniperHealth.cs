using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's hearts: one heart per point of the health's maximum, each full, half or broken as
/// the current health goes down; they are hidden while JEHideHealth says so.
/// </summary>
public class SniperHealth : MonoBehaviour
{
	public static SniperHealth Current;

	public HealthBase healthBase;
	/// <summary>A heart, with its SniperHeartBinder.</summary>
	public GameObject heartPrefab;
	public float heartSpacing = 40.0f;

	List<SniperHeartBinder> hearts = new List<SniperHeartBinder>();

	void Awake()
	{
		Current = this;
	}

	void Start()
	{
		CreateHearts();
	}

	public void CreateHearts()
	{
		foreach (SniperHeartBinder heart in hearts)
		{
			if (heart != null)
				Destroy(heart.gameObject);
		}
		hearts.Clear();
		for (int i = 0; i < Mathf.CeilToInt(healthBase.MaxHealth); i++)
		{
			GameObject heart = NGUITools.AddChild(gameObject, heartPrefab);
			heart.transform.localPosition = new Vector3(i * heartSpacing, 0.0f, 0.0f);
			SniperHeartBinder binder = heart.GetComponent<SniperHeartBinder>();
			binder.currentState = -1;
			hearts.Add(binder);
		}
		Update();
	}

	/// <summary>Heart i is full from i + 1 health up, half from i + 0.5, broken below.</summary>
	void Update()
	{
		for (int i = 0; i < hearts.Count; i++)
		{
			hearts[i].gameObject.SetActive(JEHideHealth.HealthVisible);
			float left = healthBase.CurrentHealth - i;
			int state = left >= 1.0f ? 0 : left >= 0.5f ? 1 : 2;
			if (state == hearts[i].currentState)
				continue;
			hearts[i].currentState = state;
			if (state == 0)
				hearts[i].onFull.Trigger();
			else if (state == 1)
				hearts[i].onHalf.Trigger();
			else
				hearts[i].onBrokenHeart.Trigger();
		}
	}
}
