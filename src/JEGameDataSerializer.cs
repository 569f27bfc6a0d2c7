using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Assets.Scripts.Items;
using Assets.Scripts.System.Security;
using Assets.Scripts.System.Common;

/// <summary>
/// Writes and reads the save block. Each section starts where the previous one ended, so the
/// section order in SerializeAllData and DeSerializeAllData must match exactly, and a new section
/// goes at the same place in both.
/// </summary>
public class JEGameDataSerializer : MonoBehaviour
{

#region Properties	
	public bool running;
	public byte[] dataSerialized;
	
	private int startPos;
	private byte[] mySaveState;
	private int saveVersion;
	private JECloudSaveLoad.SaveLoadClass caller;
#endregion
#region Methods

	public void StartSerialization(JECloudSaveLoad.SaveLoadClass caller, int saveVersion, int startPos, byte[] mySaveState)
	{
		this.caller = caller;
		this.saveVersion = saveVersion;
		this.startPos = startPos;
		this.mySaveState = mySaveState;
		running = true;
		StartCoroutine(SerializeAllData());
	}
	
	public void DeSerializeData(JECloudSaveLoad.SaveLoadClass caller, byte[] incomingData)
	{	
		this.caller = caller;
		mySaveState = incomingData;
		StartCoroutine(DeSerializeAllData());
	}
	
	/// <summary>
	/// The first int is the 12345 marker, read into fileVersion. The second is the save version.
	/// </summary>
	private IEnumerator DeSerializeAllData()
	{
		caller.loadComplete = true;
		int startPos=0;
		byte[] data = mySaveState;
		caller.fileVersion = JEDataSerialization.DeserializeInt(data, ref startPos);
		saveVersion = JEDataSerialization.DeserializeInt(data, ref startPos);
		
		int localSaveVersion = JEDataAccess.GetInt("saveVersion", 0);	
		// An automatic load of a cloud version not above the local saveVersion ends as success
		// with nothing applied. A load the player started and local test mode always apply the
		// data.
		if ( false == caller.localTest && !caller.loadedClicked && saveVersion<=localSaveVersion)
		{
			caller.loadSuccess = true;
			yield break;
		}
		
		ReadSections(data, startPos, saveVersion, JECloudSaveLoad.Instance.achievementManagerName);

		caller.loadSuccess = true;
	}

	/// <summary>
	/// Applies the sections of a block, read from startPos (just after the marker and the
	/// version), and makes its version the local one.
	/// </summary>
	static void ReadSections(byte[] data, int startPos, int saveVersion, string achievementManagerName)
	{
		// The local saveVersion is raised first so the next save numbers above this block.
		JEDataAccess.SetInt("saveVersion", saveVersion);
		JEDataAccess.SetInt("PlayerCoins", JEDataSerialization.DeserializeInt(data, ref startPos));
		JEDataAccess.SetInt("PlayerXp", JEDataSerialization.DeserializeInt(data, ref startPos));
		GlobalStatistics.Stjarnor = JEDataSerialization.DeserializeInt(data, ref startPos);
		GlobalStatistics.TotalAssignedStars = JEDataSerialization.DeserializeInt(data, ref startPos);
		
		startPos = JEWeaponMenuManager.DeserializeWeaponsBought(data,startPos);
		startPos = GlobalStatistics.levelList.DeSerializeAllLevels(data, startPos);
		startPos = JEItemBase.DeserializeAllItems(data, startPos); 
		startPos = JEMenuLoader.Deserialize(data, startPos);
		startPos = JEGUILevelUpManager.Deserialize(data, startPos);
		startPos = JEAchievementManager.Deserialize(achievementManagerName, data, startPos);
		startPos = GlobalStatistics.DeserializeKills(data, startPos);
		startPos = JEHUDSkillSlot.DeserializeSelectedSkills(data, startPos);
		startPos = GlobalStatistics.DeserializeTalents(data, startPos);
		startPos = JESniperStoreController.DeserializePurchases(data, startPos);
		startPos = JEAppRate.Deserialize(data, startPos);
		// Runs after every section is applied, so it sees the loaded values.
		GlobalStatistics.ReadLevelFile(0);
		
		JELevelCompletedTrigger.ReRunAllChecks();
	}	
	
	private IEnumerator SerializeAllData()
	{
		startPos = WriteSections(mySaveState, startPos, saveVersion, JECloudSaveLoad.Instance.achievementManagerName);
		// Nothing yields before this, so the whole block is written and handed on while
		// StartCoroutine is still running.
		caller.SaveSerializationCompleted();
		yield break;
	}

	/// <summary>Writes the whole block from startPos and returns the position after it.</summary>
	static int WriteSections(byte[] mySaveState, int startPos, int saveVersion, string achievementManagerName)
	{
		int firstKillsSerialize = 0;
		int killsRefPos = 0;
		int totalFound = 0;
		
		// Header: marker 12345, save version, coins, XP, stars and assigned stars, six ints in
		// that order.
		startPos = JEDataSerialization.Serialize(mySaveState, startPos, 12345);
		startPos = JEDataSerialization.Serialize(mySaveState, startPos, saveVersion);
		startPos = JEDataSerialization.Serialize(mySaveState, startPos, GlobalStatistics.AllaMynt);
		startPos = JEDataSerialization.Serialize(mySaveState, startPos, GlobalStatistics.CurrentXp);
		startPos = JEDataSerialization.Serialize(mySaveState, startPos, GlobalStatistics.Stjarnor);
		startPos = JEDataSerialization.Serialize(mySaveState, startPos, GlobalStatistics.TotalAssignedStars);
		startPos = JEWeaponMenuManager.SerializeWeaponsBought(mySaveState, startPos);
		startPos = GlobalStatistics.levelList.SerializeAllLevels(mySaveState, startPos);
		startPos = JEItemBase.SerializeAllItems(mySaveState, startPos);
		startPos = JEMenuLoader.Serialize(mySaveState, startPos);
		startPos = JEGUILevelUpManager.Serialize(mySaveState, startPos);
		startPos = JEAchievementManager.Serialize(achievementManagerName, mySaveState, startPos);
		// SerializeKills is given the offset where its own section starts.
		firstKillsSerialize = startPos;
		killsRefPos = 0;
		totalFound = 0;
		bool completed = false;
		startPos = GlobalStatistics.SerializeKills(mySaveState, startPos, firstKillsSerialize, ref killsRefPos, ref totalFound, out completed);
		startPos = JEHUDSkillSlot.SerializeSelectedSkills(mySaveState, startPos);
		startPos = GlobalStatistics.SerializeTalents(mySaveState, startPos);
		startPos = JESniperStoreController.SerializePurchases(mySaveState, startPos);
		startPos = JEAppRate.Serialize(mySaveState, startPos);
		return startPos;
	}

	/// <summary>
	/// A save in progress for callers without a JECloudSaveLoad: completed is called when the
	/// block is read or written; game is the saved game it belongs to.
	/// </summary>
	public class CloudSaveLoadHolder
	{
		public System.Action<CloudSaveLoadHolder> completed;
		public ISavedGameMetadata game;
		public byte[] mySaveState;
	}

	static string AchievementManagerName
	{
		get { return JECloudSaveLoad.Instance != null ? JECloudSaveLoad.Instance.achievementManagerName : "Prefab_Achievements_Setup"; }
	}

	/// <summary>True when the data is a save block newer than the local save version.</summary>
	public static bool NewVersion(byte[] data)
	{
		int pos = 0;
		if (data == null || data.Length < 8 || JEDataSerialization.DeserializeInt(data, ref pos) != 12345)
			return false;
		return JEDataSerialization.DeserializeInt(data, ref pos) > JEDataAccess.GetInt("saveVersion", 0);
	}

	/// <summary>Applies a save block whatever its version, then calls the holder's completed.</summary>
	public static void DeserializeData(CloudSaveLoadHolder holder, byte[] data)
	{
		int pos = 0;
		if (data == null || data.Length < 8 || JEDataSerialization.DeserializeInt(data, ref pos) != 12345)
			return;
		int version = JEDataSerialization.DeserializeInt(data, ref pos);
		ReadSections(data, pos, version, AchievementManagerName);
		if (holder.completed != null)
			holder.completed(holder);
	}

	/// <summary>
	/// Writes the block of the save version into the buffer from startPos, makes that version the
	/// local one, and hands the buffer to the holder's completed.
	/// </summary>
	public static void SerializeData(CloudSaveLoadHolder holder, int saveVersion, int startPos, byte[] buffer)
	{
		WriteSections(buffer, startPos, saveVersion, AchievementManagerName);
		JEDataAccess.SetInt("saveVersion", saveVersion);
		holder.mySaveState = buffer;
		if (holder.completed != null)
			holder.completed(holder);
	}
#endregion
}
