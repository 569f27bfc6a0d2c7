/*
 * Fires a set of interaction triggers when a named level is stored as completed and the player's
 * level reaches requiredXPLevel. Each instance checks once in Start, then joins the static
 * levelCompleteChecks list so ReRunAllChecks can evaluate them all again after progress changes;
 * OnDestroy takes it back out. Each check also publishes the level's best score and achievement
 * once when signed in.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.System.Level;
using System;
using GooglePlayGames;

/// <summary>
/// This one also changes gui when the level is completed.
/// </summary>
public class JELevelCompletedTrigger : MonoBehaviour {
    public string requiredlevelName;
    public int requiredXPLevel;
    public OnTriggerInteraction[] completedTriggers;

    public static void ReRunAllChecks() {
        foreach (JELevelCompletedTrigger check in levelCompleteChecks) {
            check.TriggerCheck();
        }
    }

    /// <summary>
    /// Every started trigger registers here so ReRunAllChecks can re-evaluate all of them, and
    /// leaves when it is destroyed.
    /// </summary>
    public static List<JELevelCompletedTrigger> levelCompleteChecks = new List<JELevelCompletedTrigger>();

    void Start() {

        TriggerCheck();
        levelCompleteChecks.Add(this);
    }

    void OnDestroy() {
        levelCompleteChecks.Remove(this);
    }

    public void TriggerCheck() {
        // A new JELevelData reads the stored state for the level, so no in-memory run data takes
        // part in the check.
        JELevelData levelData = new JELevelData(requiredlevelName);

        JELevelData.JELevelRelationData levelInfo = null;
        try {
            levelInfo = GlobalStatistics.levelList.GetCurrentLevel(requiredlevelName);
            levelData.highScoreID = levelInfo.GetHighScoreID();
            levelData.achievementID = levelInfo.GetAchievementID();
        }
        catch (System.Exception e) {
            // If the lookup fails, the IDs stay empty and the publishing below skips both reports.
            Debug.LogError("LevelListManager has not been added. " + requiredlevelName);
        }

        try {
            if (levelData.LevelCompleted && Social.localUser.authenticated)
                levelData.PublishBestHighScoreAndAchivment();

        }
        catch (Exception e) {



        }
        if (levelData.LevelCompleted && (GlobalStatistics.level >= requiredXPLevel)) {
            foreach (OnTriggerInteraction trig in completedTriggers) {
                trig.Trigger();
            }

        }

    }
}
