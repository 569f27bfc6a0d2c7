using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What each new player level brings on the menu: reaching a level fires the triggers listed for
/// it. The last one to wake is the manager GlobalStatistics.TriggerLevelChanges tells.
/// </summary>
public class JEGUILevelUpManager : MonoBehaviour
{
	[System.Serializable]
	public class LevelChange
	{
		public int level;
		public OnTriggerInteraction onReached;
	}

	public static JEGUILevelUpManager manager;

	public List<LevelChange> changes = new List<LevelChange>();

	void Awake()
	{
		manager = this;
	}

	public void LevelReached(int level)
	{
		foreach (LevelChange change in changes)
		{
			if (change.level == level)
				change.onReached.Trigger();
		}
	}
}
