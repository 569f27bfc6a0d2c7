using System.Collections.Generic;
using Assets.Scripts.System.Security;
using UnityEngine;

/// <summary>
/// What each new player level brings on the menu: reaching a level fires the triggers listed for
/// it, once (the highest level shown is saved as "levelUpShown"). The last one to wake is the
/// manager GlobalStatistics.TriggerLevelChanges tells.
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
		if (level <= JEDataAccess.GetInt("levelUpShown", 0))
			return;
		JEDataAccess.SetInt("levelUpShown", level);
		foreach (LevelChange change in changes)
		{
			if (change.level == level)
				change.onReached.Trigger();
		}
	}

	/// <summary>The save section: the highest level whose changes were shown.</summary>
	public static int Serialize(byte[] data, int startPos)
	{
		return JEDataSerialization.Serialize(data, startPos, JEDataAccess.GetInt("levelUpShown", 0));
	}

	public static int Deserialize(byte[] data, int startPos)
	{
		JEDataAccess.SetInt("levelUpShown", JEDataSerialization.DeserializeInt(data, ref startPos));
		return startPos;
	}
}
