using System.Collections.Generic;
using Assets.Scripts.System.Level;
using Assets.Scripts.System.Security;
using UnityEngine;

/// <summary>
/// The player's totals and progress. Coins, XP and stars live in the saved store (JEDataAccess)
/// under "PlayerCoins", "PlayerXp" and "PlayerStars"; the player level is worked out from the XP
/// and the XP needed for each level (levelShifts).
/// </summary>
public static class GlobalStatistics
{
	/// <summary>
	/// An item the player can carry into a level and throw. The stock owned is saved under
	/// "totItems" plus the item type; itemsOnLevel is what this level may still use.
	/// </summary>
	[System.Serializable]
	public class JEItem
	{
		public enum UsableItems
		{
			None,
			Grenade,
			Bait
		}

		public enum UsageForm
		{
			ThrowStraight,
			ThrowArc
		}

		public UsableItems itemType;
		public UsageForm usage;
		public GameObject throwItem;
		public int mayCarry = 3;
		public float itemsMayCarryModifier = 1.0f;
		[HideInInspector]
		public int totalItems;
		[HideInInspector]
		public int itemsOnLevel;
		/// <summary>When set, each item used is taken from the saved stock too.</summary>
		[HideInInspector]
		public bool modifyOnDisc = true;

		public int ItemsMayCarry
		{
			get { return (int)(mayCarry * itemsMayCarryModifier + 0.001f); }
		}

		/// <summary>Reads the saved stock; the level gets as many as may be carried.</summary>
		public void SetupAllValues()
		{
			totalItems = JEDataAccess.GetInt("totItems" + itemType.ToString(), 0);
			itemsOnLevel = Mathf.Min(totalItems, ItemsMayCarry);
		}

		public void UseItem()
		{
			itemsOnLevel--;
			if (modifyOnDisc)
			{
				totalItems--;
				JEDataAccess.SetInt("totItems" + itemType.ToString(), totalItems);
			}
		}
	}

	public class JESkill
	{
		public enum Skills
		{
			None,
			SlowMotion,
			ExtraBullets
		}
	}

	public class JEWeapon
	{
		public enum Weapons
		{
			None,
			Hunter,
			HuntingRifle_LVL1,
			OldGun
		}

		public enum UsageForm
		{
			Primary,
			Secondary
		}
	}

	public static JELevelData CurrentLevel;
	public static JELevelListManager levelList;

	/// <summary>The coins; what is added counts as collected, what is taken as spent.</summary>
	public static int AllaMynt
	{
		get { return JEDataAccess.GetInt("PlayerCoins", 0); }
		set
		{
			int change = value - AllaMynt;
			if (change > 0)
				AllCollectedCoins += change;
			else
				AllSpentCoins -= change;
			JEDataAccess.SetInt("PlayerCoins", value);
		}
	}

	public static int AllCollectedCoins
	{
		get { return JEDataAccess.GetInt("AllCollectedCoins", 0); }
		set { JEDataAccess.SetInt("AllCollectedCoins", value); }
	}

	public static int AllSpentCoins
	{
		get { return JEDataAccess.GetInt("AllSpentCoins", 0); }
		set { JEDataAccess.SetInt("AllSpentCoins", value); }
	}

	public static int AllLevelsCompleted
	{
		get { return JEDataAccess.GetInt("AllLevelsCompleted", 0); }
		set { JEDataAccess.SetInt("AllLevelsCompleted", value); }
	}

	public static int AllLevelsGameOver
	{
		get { return JEDataAccess.GetInt("AllLevelsGameOver", 0); }
		set { JEDataAccess.SetInt("AllLevelsGameOver", value); }
	}

	public static int CurrentXp
	{
		get { return JEDataAccess.GetInt("PlayerXp", 0); }
		private set { JEDataAccess.SetInt("PlayerXp", value); }
	}

	public static int Stjarnor
	{
		get { return JEDataAccess.GetInt("PlayerStars", 0); }
		set { JEDataAccess.SetInt("PlayerStars", value); }
	}

	/// <summary>The stars spent on talents.</summary>
	public static int TotalAssignedStars
	{
		get { return JEDataAccess.GetInt("TotalAssignedStars", 0); }
		set { JEDataAccess.SetInt("TotalAssignedStars", value); }
	}

	/// <summary>The level of a talent, as the talent screen saved it.</summary>
	public static int ValueOfTalent(Globals.Talents talent)
	{
		return JEDataAccess.GetInt("talent" + talent.ToString(), 0);
	}

	/// <summary>The save section: every talent's level.</summary>
	public static int SerializeTalents(byte[] data, int startPos)
	{
		return JEDataSerialization.SerializeSaved(data, startPos, "talent", typeof(Globals.Talents));
	}

	public static int DeserializeTalents(byte[] data, int startPos)
	{
		return JEDataSerialization.DeserializeSaved(data, startPos, "talent", typeof(Globals.Talents));
	}

	/// <summary>The kills of all runs of one exact kind of target.</summary>
	public static int Kills(Globals.TargetExactType exactType)
	{
		return JEDataAccess.GetInt("kills" + exactType.ToString(), 0);
	}

	public static void AddKill(Globals.TargetExactType exactType)
	{
		JEDataAccess.SetInt("kills" + exactType.ToString(), Kills(exactType) + 1);
	}

	/// <summary>
	/// The save section of the kills of all runs by exact kind, written in one go from
	/// sectionStart: refPos ends past the last kind, totalFound counts the kinds written.
	/// </summary>
	public static int SerializeKills(byte[] data, int startPos, int sectionStart, ref int refPos, ref int totalFound, out bool completed)
	{
		startPos = JEDataSerialization.SerializeSaved(data, sectionStart, "kills", typeof(Globals.TargetExactType));
		refPos = totalFound = System.Enum.GetNames(typeof(Globals.TargetExactType)).Length;
		completed = true;
		return startPos;
	}

	public static int DeserializeKills(byte[] data, int startPos)
	{
		return JEDataSerialization.DeserializeSaved(data, startPos, "kills", typeof(Globals.TargetExactType));
	}

	/// <summary>Seconds played in all levels.</summary>
	public static int AllGameTime
	{
		get { return JEDataAccess.GetInt("AllGameTime", 0); }
		set { JEDataAccess.SetInt("AllGameTime", value); }
	}

	/// <summary>
	/// The total XP each level starts at: level n is reached with levelShifts[n-1] XP, so a new
	/// player is level 1 and the last entry is the highest level.
	/// </summary>
	public static int[] levelShifts = { 0, 100, 250, 500, 1000, 2000, 3500, 5500, 8000, 11000 };
	public static int level;
	/// <summary>The XP the current level starts at.</summary>
	public static int CurrentXpLevelReq;
	/// <summary>Set by the XP talent; scales the XP of AddXp when asked.</summary>
	public static float XPModifier = 1.0f;

	/// <summary>
	/// Works out the level for the saved XP; an xp above 0 becomes the saved XP first.
	/// </summary>
	public static void ReadLevelFile(int xp)
	{
		if (xp > 0)
			CurrentXp = xp;
		level = LevelFor(CurrentXp);
		CurrentXpLevelReq = level > 0 ? levelShifts[level - 1] : 0;
	}

	/// <summary>The player level of an XP total: how many level starts it has reached.</summary>
	static int LevelFor(int xp)
	{
		int reached = 0;
		while (reached < levelShifts.Length && xp >= levelShifts[reached])
			reached++;
		return reached;
	}

	/// <summary>The XP the next level starts at (the current level's own at the highest level).</summary>
	public static int RequiredXPForNextLevel()
	{
		return level < levelShifts.Length ? levelShifts[level] : CurrentXpLevelReq;
	}

	/// <summary>How far the XP has come from the current level's start to the next, 0 to 1.</summary>
	public static float XpLevelFactor()
	{
		int span = RequiredXPForNextLevel() - CurrentXpLevelReq;
		return span > 0 ? Mathf.Clamp01((float)(CurrentXp - CurrentXpLevelReq) / span) : 1.0f;
	}

	/// <summary>Tells the level-up manager of each level reached since the given XP.</summary>
	public static void TriggerLevelChanges(int lastXp)
	{
		for (int reached = LevelFor(lastXp) + 1; reached <= level; reached++)
		{
			if (JEGUILevelUpManager.manager != null)
				JEGUILevelUpManager.manager.LevelReached(reached);
		}
	}

	/// <summary>
	/// A level (not a menu) starts: it becomes the current level with its saved progress, and the
	/// run's shots, hits and kills start from nothing.
	/// </summary>
	public static void OnLevelLoad(string levelName, bool isMenu)
	{
		CurrentLevel = isMenu ? null : new JELevelData(levelName);
		SniperShotsFired = 0;
		TotalHits = 0;
		HitDescriptors.Clear();
		DeathDescGroup.descriptors.Clear();
	}

	/// <summary>Writes the saved progress out.</summary>
	public static void WriteLevelFile()
	{
		JEDataAccess.Save();
	}

	/// <summary>A kill of the run: what was killed, how, and its score.</summary>
	public class DeathDescriptor
	{
		public Globals.TargetType targetType;
		public Globals.TargetExactType exactType;
		public Globals.DeathType deathType;
		public int score;
	}

	/// <summary>A hit of the run and its score.</summary>
	public class HitDescriptor
	{
		public int score;
	}

	public static List<HitDescriptor> HitDescriptors = new List<HitDescriptor>();

	/// <summary>The kills of the run.</summary>
	public static class DeathDescGroup
	{
		public static List<DeathDescriptor> descriptors = new List<DeathDescriptor>();

		/// <summary>
		/// The kills of the target type with the exact type and death type; with noneMatchesAll,
		/// None for either matches every kind.
		/// </summary>
		public static List<DeathDescriptor> LookUpDescriptors(Globals.TargetType targetType, Globals.TargetExactType exactType, Globals.DeathType deathType, bool noneMatchesAll)
		{
			return descriptors.FindAll(d => d.targetType == targetType
				&& (d.exactType == exactType || (noneMatchesAll && exactType == Globals.TargetExactType.None))
				&& (d.deathType == deathType || (noneMatchesAll && deathType == Globals.DeathType.None)));
		}
	}

	/// <summary>
	/// Adds XP (scaled by XPModifier when useModifier is set) to the total and to the current
	/// level's run; a rise in level is marked on the current level.
	/// </summary>
	public static void AddXp(int xp, bool useModifier)
	{
		if (useModifier)
			xp = (int)(xp * XPModifier);
		int levelBefore = level;
		CurrentXp += xp;
		ReadLevelFile(0);
		if (CurrentLevel != null)
		{
			CurrentLevel.xpCollected += xp;
			if (level > levelBefore)
				CurrentLevel.levelUp = true;
		}
	}

	/// <summary>The items of the level by type, registered by each JEItemBase.</summary>
	public static Dictionary<JEItem.UsableItems, JEItem> allItems = new Dictionary<JEItem.UsableItems, JEItem>();
	public static JEItem[] selectedItems = new JEItem[3];
	/// <summary>The HUD item buttons, by the way their items are used.</summary>
	public static Dictionary<JEItem.UsageForm, List<JEGUIItemBinder>> itemBinders = new Dictionary<JEItem.UsageForm, List<JEGUIItemBinder>>();
	/// <summary>The weapons of the level by type, each registered by its SniperWeapon.</summary>
	public static Dictionary<JEWeapon.Weapons, SniperWeapon> guiBinderWeapons = new Dictionary<JEWeapon.Weapons, SniperWeapon>();
	public static Dictionary<JESkill.Skills, JEGUISkillBinder> guiBinderSkills = new Dictionary<JESkill.Skills, JEGUISkillBinder>();

	public static void RegisterBinder(JEItem.UsageForm usage, JEGUIItemBinder binder)
	{
		if (!itemBinders.ContainsKey(usage))
			itemBinders[usage] = new List<JEGUIItemBinder>();
		itemBinders[usage].RemoveAll(b => b == null);
		itemBinders[usage].Add(binder);
	}

	/// <summary>Shots fired and targets hit in this run.</summary>
	public static int SniperShotsFired;
	public static int TotalHits;

	/// <summary>Shots fired in all runs.</summary>
	public static int AllSniperShotsFired
	{
		get { return JEDataAccess.GetInt("AllSniperShotsFired", 0); }
		set { JEDataAccess.SetInt("AllSniperShotsFired", value); }
	}

	public static int AllSniperShotHits
	{
		get { return JEDataAccess.GetInt("AllSniperShotHits", 0); }
		set { JEDataAccess.SetInt("AllSniperShotHits", value); }
	}

	/// <summary>
	/// Puts the item into the slot; None empties it. False while the item is not registered yet.
	/// </summary>
	public static bool SelectItem(JEItem.UsableItems itemType, int slot)
	{
		JEItem item = null;
		if (itemType != JEItem.UsableItems.None && !allItems.TryGetValue(itemType, out item))
			return false;
		selectedItems[slot] = item;
		return true;
	}

	/// <summary>
	/// Items not in a slot get nothing to use on this level; the selected ones go to the HUD's
	/// item thrower, each on a free item button for its usage, which is shown. The thrower gets a
	/// plain object of its own that holds the landing point of a drag throw.
	/// </summary>
	public static void DisableAllNonSelectedItems()
	{
		foreach (JEItem item in allItems.Values)
		{
			if (System.Array.IndexOf(selectedItems, item) < 0)
				item.itemsOnLevel = 0;
		}
		SniperItemThrower thrower = SniperItemThrower.currentThrower;
		if (thrower == null)
			return;
		thrower.selectedLocationItem = new GameObject("ThrowLocation");
		foreach (JEItem item in selectedItems)
		{
			List<JEGUIItemBinder> binders;
			if (item == null || !itemBinders.TryGetValue(item.usage, out binders))
				continue;
			JEGUIItemBinder binder = binders.Find(b => b != null && !thrower.guiItemBinder.Contains(b));
			if (binder == null)
				continue;
			thrower.itemsBound.Add(item);
			thrower.itemsToThrow.Add(item.throwItem);
			thrower.itemNbrLabel.Add(binder.itemNbrLabel);
			thrower.itemButtonSelection.Add(binder.itemButtonSelection);
			thrower.guiItemBinder.Add(binder);
			binder.item = item.itemType;
			binder.itemButtonSelection.OnFullButtonClick += thrower.OnThrowItemClicked;
			binder.gameObject.SetActive(true);
		}
		thrower.ConnectSelected();
	}
}
