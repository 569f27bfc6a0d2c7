/*
 * Prepares a menu scene. Awake fills empty weapon slots 0 and 1 with defaults, clears static
 * registries left by earlier scenes and reads level file 0; Start records the scene name and the
 * XP last stored for it. In Update a timer later passes that stored XP to
 * GlobalStatistics.TriggerLevelChanges, saves the current XP under the per-scene key and writes
 * the level file. Serialize and Deserialize move the same per-scene XP value into or out of a byte
 * buffer through the static instance.
 */
using UnityEngine;
using Assets.Scripts.System.Common;
using Assets.Scripts.System.Security;

public class JEMenuLoader : MonoBehaviour {
	public bool debug = false;


	public string specialInterstitial = "ca-app-pub-0000000000000000/0000000000";
	public string specialIOS = "ca-app-pub-0000000000000000/0000000000";

	private string levelName;

	public JETimer triggerLevelChanges = new JETimer(3.0f);
	private int lastXp;
	
	/// <summary>
	/// Set in Awake; Serialize and Deserialize do nothing until it exists.
	/// </summary>
	private static JEMenuLoader menuLoader;

	private float lastTime = 0;
	
	void Awake () {
        if (JEGUISelectWeaponSlot.GetWeaponSlot(0) == GlobalStatistics.JEWeapon.Weapons.None)
        {
            JEGUISelectWeaponSlot.AssignWeaponOnSlot(GlobalStatistics.JEWeapon.Weapons.HuntingRifle_LVL1, 0);
        }

        if (JEGUISelectWeaponSlot.GetWeaponSlot(1) == GlobalStatistics.JEWeapon.Weapons.None)
        {
            JEGUISelectWeaponSlot.AssignWeaponOnSlot(GlobalStatistics.JEWeapon.Weapons.OldGun, 1);
        }

        menuLoader = this;

		Screen.sleepTimeout = 120;
		
		// Static collections from the previous scene are emptied so components registering in this
		// scene start from nothing.
		JESystemTriggerReceiver.receivers.Clear();
		JEGUINotificationMessage.messageQueue.Clear();
		GlobalStatistics.guiBinderWeapons.Clear();
		GlobalStatistics.guiBinderSkills.Clear();
		JEGUISelectItemSlot.guiSelectItems.Clear();
		JEGUISelectSkillSlot.guiSelectSkills.Clear();
		JEGUISelectWeaponSlot.guiSelectWeapons.Clear();
		JEGUISelectWeaponSlot.weaponSlots.Clear();
		JEWeaponAssign.weaponAssigners.Clear();
		JERecyclePool.ClearPools();
		JEWeaponSet.sets.Clear();
        JELevelCompletedTrigger.levelCompleteChecks.Clear();
		GlobalStatistics.ReadLevelFile(0);

        AdMobPluginDemoScript.EnabledAd();

	}

    /// <summary>
    /// Writes this scene's stored XP at startPos and returns the position after it; with no loader
    /// it returns startPos and writes nothing.
    /// </summary>
    public static int Serialize(byte[] data, int startPos)
    {
        
        if (menuLoader != null)
        {            
            startPos = JEDataSerialization.Serialize(data,startPos, JEDataAccess.GetInt("lastXp"+menuLoader.levelName, 0));            
        }
        return startPos;
    }

    /// <summary>
    /// Counterpart to Serialize: it reads one int, caches it and stores it under the same key, so
    /// the two calls must line up on the same buffer positions.
    /// </summary>
    public static int Deserialize(byte[] data, int startPos)
    {
        if (menuLoader != null)
        {
            menuLoader.lastXp = JEDataSerialization.DeserializeInt(data, ref startPos);
            JEDataAccess.SetInt("lastXp" + menuLoader.levelName, menuLoader.lastXp);            
        }
        return startPos;
    }

    // Use this for initialization
    void Start () {
		// The scene name forms the "lastXp"+levelName key used by every XP read and write here.
		levelName = Application.loadedLevelName;
		Time.timeScale = 1.0f;
		JEEnginePause.SystemPaused = false;
		
		Debug.Log("Menu " + levelName + " Loading...");
		
		// Read before the timer fires, so TriggerLevelChanges gets the XP from the previous visit
		// rather than the current total.
		lastXp = JEDataAccess.GetInt("lastXp"+levelName,0);

        GlobalStatistics.ReadLevelFile(0);
		
		GlobalStatistics.OnLevelLoad(levelName,true);
		
		// Debug mode, or either global counter above its threshold, creates the interstitial from
		// specialInterstitial.
		if (debug || GlobalStatistics.AllaMynt > 999999991 || GlobalStatistics.Stjarnor > 999999111 ) {
			AdMobPlugin.debugMode = true;
			AdMobPlugin.CreateInterstitial(specialInterstitial);
		}
	}
	

	
	void Update() {
	
		// Disabling the timer at its first expiry makes this block run once per scene load.
		if (triggerLevelChanges.CheckAndUpdate()) {
			triggerLevelChanges.Disable();
			GlobalStatistics.TriggerLevelChanges(lastXp);
			JEDataAccess.SetInt("lastXp"+levelName,GlobalStatistics.CurrentXp);
            
            GlobalStatistics.WriteLevelFile();
		}

		if (debug || GlobalStatistics.AllaMynt > 999999921 || GlobalStatistics.Stjarnor > 999999131 ) {
			// lastTime grows every frame even while the condition is off, so the first
			// interstitial can show as soon as the condition turns on; after that roughly every
			// 120 scaled seconds.
			if (lastTime > 120) {
				AdMobPlugin.debugMode = true;
				AdMobPlugin.ShowInterstitialView();
				lastTime = 0;
			}
		}
		lastTime += Time.deltaTime;
		
	}
}
