/*
 * Fills a level-select card from the level's stored progress each time it is enabled: score, best
 * time and a star effect. It also publishes the best score and achievement once when signed in.
 * Its leaderboard button signs the user in if needed and then opens the level's own leaderboard,
 * falling back to the general leaderboard when that fails.
 */
using Assets.Scripts.System.Level;
using Assets.Scripts.System.Security;
using GooglePlayGames;
using System;
using System.Collections.Generic;
using UnityEngine;

public class JELevelMenuCard : MonoBehaviour {
    public ButtonClicked leaderboardButton;
    public UILabel score;
    public UILabel bestTime;
    public UILabel requiredStars;
    public UISprite requiredStarsSprite;
    public UILabel requiredLevel;
    public string levelName = "Sniper_L01A";
    public bool hideScoreOnZero = true;
    public OnTriggerInteraction starsOne;
    public OnTriggerInteraction starsTwo;
    public OnTriggerInteraction starsThree;
    public OnTriggerInteraction levelCompleted;
    public bool isCompleted;


    [HideInInspector]
    public bool isLoaded = false;

    void OnEnable() {
        LoadData();
    }


    public void LoadData() {
        JELevelData levelData = new JELevelData(levelName);
        isCompleted = levelData.LevelCompleted;

        if (leaderboardButton != null) {
            // Removing the handler before adding it keeps repeated enables from stacking it, which
            // would open the leaderboard several times per click.
            leaderboardButton.OnFullButtonClick -= new ButtonClicked.NotificationStatus(LeaderboardClicked);
            leaderboardButton.OnFullButtonClick += new ButtonClicked.NotificationStatus(LeaderboardClicked);

        }


        JELevelData.JELevelRelationData levelInfo = null;
        try {
            levelInfo = GlobalStatistics.levelList.GetCurrentLevel(levelName);
            levelData.highScoreID = levelInfo.GetHighScoreID();

            levelData.achievementID = levelInfo.GetAchievementID();


        }
        catch (System.Exception e) {
            Debug.LogError("LevelListManager has not been added. " + levelName);
        }

        try {
            if (isCompleted && Social.localUser.authenticated)
                levelData.PublishBestHighScoreAndAchivment();

        }
        catch (Exception e) { }
        if (score != null) {


            // With hideScoreOnZero set, the label stays blank for levels never scored.
            if (hideScoreOnZero && levelData.bestHighScore == 0) {
                score.text = string.Empty;
            }
            else {
                score.text = levelData.bestHighScore.ToString();
            }
        }

        // A best time of -1 means none was recorded, so any value that is not strictly positive
        // shows --:-- instead.
        if (bestTime != null && levelData.bestCompletionTime > 0 && levelData.bestCompletionTime < int.MaxValue) {

            bestTime.text = Globals.TimeToFormat(levelData.bestCompletionTime, Globals.TimeFormat.MMSS);

        }
        else if (bestTime != null) {
            bestTime.text = "--:--";

        }


        // Exactly one effect fires for 1, 2 or 3 stars; 0 or any other count fires none.
        if (levelData.starsAchieved == 1) {
            starsOne.Trigger();



        }
        else if (levelData.starsAchieved == 2) {
            starsTwo.Trigger();


        }
        else if (levelData.starsAchieved == 3) {
            starsThree.Trigger();

        }

        isLoaded = true;

    }

    void Start() {





    }



    public void LeaderboardClicked(ButtonClicked sender, bool Clicked) {
        // When the user is not signed in, the leaderboard opens from the sign-in callback instead.
        if (!Social.localUser.authenticated) {

            Social.localUser.Authenticate(OnAuthCB);

        }
        else {
            OpenHighScore();
        }







    }

    public void OpenHighScore() {

        try {
            if (GlobalStatistics.levelList == null) {
                Debug.LogError("No Level List set on Global Statistics");
            }
            JELevelData.JELevelRelationData levelInfo = GlobalStatistics.levelList.GetCurrentLevel(levelName);
            if (levelInfo == null) {
                Debug.LogError("No level found");

            }
            // Opening a single leaderboard needs the Play Games platform. If the cast fails or any
            // lookup throws, the catch falls through to the general leaderboard below.
            if (levelInfo.GetHighScoreID() != string.Empty) {
                Debug.Log("Trying to open GameServiceID " + levelInfo.GetHighScoreID());
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(levelInfo.GetHighScoreID());
                return;
            }
        }
        catch (Exception e) {


        }

        Social.ShowLeaderboardUI();
    }
    void OnAuthCB(bool result) {
        Debug.Log("GPGUI: Got Login Response: " + result);

        // The result is stored as signedIn, and the leaderboard is opened even when sign-in
        // failed.
        JEDataAccess.SetBool("signedIn", result);
        OpenHighScore();
    }







}
