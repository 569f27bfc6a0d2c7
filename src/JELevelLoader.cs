/*
 * Prepares each level scene. Awake clears static registries and pools that would otherwise keep
 * entries from the previous scene, since static fields outlive scene loads, and then loads level
 * data. Start binds the scene name as the current level, unpauses time and starts the autosave
 * timer. Update advances the crowd simulation, the play clock and periodic saving, plus
 * interstitial ads under the conditions below.
 */
using Assets.Scripts.System.Common;
using System;
using UnityEngine;

public class JELevelLoader : MonoBehaviour {

    public bool debug = false;

    public JETimer autoSaveEvery = new JETimer();
    public string levelName;
    public bool setLevelCompleteOnLoad = false;
    public bool doNotCloseAds = false;
    private float lastTime;

    public string specialInterstitial = "ca-app-pub-0000000000000000/0000000000";
    public string specialIOS = "ca-app-pub-0000000000000000/0000000000";

    void Awake() {
        try {
            SpawnSystem.totalAlive = 0;
            JESystemTriggerReceiver.receivers.Clear();
            JEGUINotificationMessage.messageQueue.Clear();
            GlobalStatistics.guiBinderSkills.Clear();
            GlobalStatistics.guiBinderWeapons.Clear();
            JEGUISelectItemSlot.guiSelectItems.Clear();
            JEGUISelectSkillSlot.guiSelectSkills.Clear();
            JEGUISelectWeaponSlot.guiSelectWeapons.Clear();
            JEGUISelectWeaponSlot.weaponSlots.Clear();
            JEWeaponAssign.weaponAssigners.Clear();

            Assets.Scripts.System.Common.JERecyclePool.ClearPools();

            GridManager.ClearAllStaticReferences();
            JEWeaponSet.sets.Clear();
            JELevelSuccessSlotItem.slots.Clear();

            GlobalStatistics.ReadLevelFile(0);

            GlobalStatistics.AddXp(0, false);

            int temp = GlobalStatistics.AllSniperShotHits;
            temp = GlobalStatistics.AllSniperShotsFired;
            temp = GlobalStatistics.AllSpentCoins;
            temp = GlobalStatistics.AllCollectedCoins;
            temp = GlobalStatistics.AllaMynt;
            temp = GlobalStatistics.TotalHits;

        }
        catch (Exception exp) {
            Debug.Log("Error in level load " + exp);
        }

    }

    void Start() {

        Globals.PreCalculateTerrainMesh();

        levelName = Application.loadedLevelName;
        Debug.Log("Level " + levelName + " Loading...");
        GlobalStatistics.ReadLevelFile(0);
        GlobalStatistics.OnLevelLoad(levelName, false);



        // Through the LevelCompleted setter, this also copies the current play time into
        // completionTime.
        if (setLevelCompleteOnLoad)
            GlobalStatistics.CurrentLevel.LevelCompleted = true;



        // A pause in the previous scene may have left time scaled or the system paused, so both
        // are reset here.
        Time.timeScale = 1;
        JEEnginePause.SystemPaused = false;

        autoSaveEvery.Reset();

        if (doNotCloseAds == false) {
            print("Unregistering for AdMob Events - JELevelLoader");
            AdMobPluginDemoScript.DisableAd();

        }


        // The interstitial is prepared here only when debug is on or AllaMynt exceeds
        // AllCollectedCoins by the given margin; Update shows it under a similar check.
        if (debug || GlobalStatistics.AllaMynt > GlobalStatistics.AllCollectedCoins + 1020401) {
            AdMobPlugin.debugMode = true;

            AdMobPlugin.CreateInterstitial(specialInterstitial);


        }

    }

    void Update() {

        // The simulation step stops while the system is paused, but the play clock below keeps
        // counting.
        if (!JEEnginePause.SystemPaused)
            RVO.Simulator.Instance.doStep();

        // update time
        GlobalStatistics.CurrentLevel.currentPlayTime += Time.deltaTime;

        // When the timer fires, the level file is written and the timer is restarted.
        if (autoSaveEvery.CheckAndUpdate()) {

            GlobalStatistics.WriteLevelFile();
            autoSaveEvery.Reset();
        }

        if (debug || GlobalStatistics.AllaMynt > GlobalStatistics.AllCollectedCoins + 10000000) { //Must earn at least 10mil more to see ads!

            // lastTime grows every frame, so once the condition holds, an interstitial shows at
            // most once per 50 seconds of scaled time.
            if (lastTime > 50) {
                AdMobPlugin.debugMode = true;

                AdMobPlugin.ShowInterstitialView();
                lastTime = 0;


            }

        }
        lastTime += Time.deltaTime;

    }
}
