/*
 * Holds one level's progress in memory and persists it through JEDataAccess under keys formed from
 * a field prefix plus the level name, such as "starsAchieved" + name. The constructor loads the
 * stored values at once, so a fresh instance always reflects what is saved. Gameplay then updates
 * the current-run fields, and WriteAllData folds them into the best values, reports to Social and
 * saves through SaveAllValues. _loadedStars and loadedCompleted keep the values seen at load,
 * which lets SaveAllValues count only newly earned stars and FirstTimeCompleted detect a first
 * clear.
 */
using Assets.Scripts.System.Security;
using GooglePlayGames;
using System;
using UnityEngine;

namespace Assets.Scripts.System.Level {
    public class JELevelData {
        [Serializable]
        public class JELevelRelationData {
            public int nextLevelNbr;
            public GameObject nextLevelRenderer;
            public string levelName;
            public string gameServiceHighScoreID = string.Empty;
            public string iosHighScoreID = string.Empty;
            public string levelCompletedAchievementID = string.Empty;
            public string iosAchievementID = string.Empty;

            public string GetHighScoreID() {
                return gameServiceHighScoreID;
            }

            public string GetAchievementID() {
                return levelCompletedAchievementID;
            }
        }



        public string highScoreID = string.Empty;
        public string achievementID = string.Empty;

        public bool levelUp = false;
        public int xpCollected;
        public int CoinsCollected = 0;
        public float currentPlayTime = 0;
        public float completionTime = 0;
        /// <summary>
        /// A negative value means no time has been recorded yet, and WriteAllData treats that as
        /// always beaten.
        /// </summary>
        public float bestCompletionTime = -1;
        public string name;
        private bool loadedCompleted = false;
        private bool levelCompleted = false;
        private int _starsAchieved = 0;
        /// <summary>
        /// Stars as stored at load; SaveAllValues uses the difference from starsAchieved to award
        /// only new stars.
        /// </summary>
        private int _loadedStars = 0;
        public int bestHighScore = 0;
        public int currentHighScore = 0;

        public JELevelComplete levelRequirments;
        public JEChallangeManager challenges;

        public void OnUnlockAchievement(bool result) {
            Debug.Log("JELevelData: OnUnlockAchievement " + result);
        }

        public JELevelData(string name) {
            this.name = name;

            LoadData();
        }

        public bool LevelCompleted {
            get {
                return levelCompleted;
            }
            set {
                // Marking the level done freezes the run's elapsed time as completionTime, which
                // WriteAllData compares with the best time.
                if (value == true) {
                    this.completionTime = this.currentPlayTime;
                }
                this.levelCompleted = value;
            }
        }

        public bool FirstTimeCompleted {
            get {
                // True only for a run that completes a level not already stored as completed.
                if (!loadedCompleted && LevelCompleted) {

                    return true;
                }
                return false;
            }

        }

        public int starsAchieved {
            get {
                return _starsAchieved;
            }
            set {
                this._starsAchieved = value;
            }
        }

        public void WriteData(int starsAchieved,
            int bestHighScore,
            bool levelComplete,
            int bestCompletionTime) {

            // Updating _loadedStars too means a later SaveAllValues sees no extra stars and adds
            // none to the global total.
            this.starsAchieved = _loadedStars = starsAchieved;

            JEDataAccess.SetInt("starsAchieved" + name, starsAchieved);
            JEDataAccess.SetInt("bestHighScore" + name, bestHighScore);
            JEDataAccess.SetBool("levelCompleted" + name, levelComplete);
            JEDataAccess.SetInt("bestCompletionTime" + name, bestCompletionTime);

        }
        public void LoadData() {

            this.starsAchieved = _loadedStars = JEDataAccess.GetInt("starsAchieved" + this.name, 0);
            // The defaults are the current field values, which at construction are 0, false and
            // -1, so a level never played reads as unscored, incomplete and without a best time.
            this.bestHighScore = JEDataAccess.GetInt("bestHighScore" + name, bestHighScore);
            this.loadedCompleted = this.levelCompleted = JEDataAccess.GetBool("levelCompleted" + name, levelCompleted);
            this.bestCompletionTime = JEDataAccess.GetInt("bestCompletionTime" + name, (int)bestCompletionTime);

            currentHighScore = 0;
            currentPlayTime = 0;
            xpCollected = 0;
            levelUp = false;
        }

        public void OnScorePosted(bool result) {
            Debug.Log("JELevelData: Score posted " + result);

        }

        /// <summary>
        /// Posts the best highscore and the achievement once.
        /// </summary>
        public void PublishBestHighScoreAndAchivment() {
            // The levelPosted flag limits this to one attempt per level. It is set even if neither
            // report was sent, and JELevelCompletedTrigger and JELevelMenuCard call it only when
            // signed in. WriteAllData clears the flag when posting may have been missed.
            if (JEDataAccess.GetBool("levelPosted" + name, false) == false) {
                try {

                    if (highScoreID != String.Empty && Social.localUser.authenticated)
                        Social.ReportScore(bestHighScore, highScoreID, OnScorePosted);

                    if (achievementID != string.Empty && Social.localUser.authenticated)
                        Social.ReportProgress(achievementID, 100, OnUnlockAchievement);

                    JEDataAccess.SetBool("levelPosted" + name, true);
                }
                catch (Exception e) {


                }

            }
        }

        public void WriteAllData(bool bestTimeIsShortest) {

            try {
                if (highScoreID != String.Empty && Social.localUser.authenticated)
                    Social.ReportScore(currentHighScore, highScoreID, OnScorePosted);

                if (achievementID != string.Empty && Social.localUser.authenticated)
                    Social.ReportProgress(achievementID, 100, OnUnlockAchievement);

                // Clearing levelPosted makes the next PublishBestHighScoreAndAchivment retry with
                // the best score once the user is signed in.
                if (!Social.localUser.authenticated)
                    JEDataAccess.SetBool("levelPosted" + name, false);
            }
            catch (Exception e) {
                JEDataAccess.SetBool("levelPosted" + name, false);

            }

            if (currentHighScore > bestHighScore) {
                this.bestHighScore = currentHighScore;
            }
            // Example in shortest mode: a best of -1 and a completion of 42.5 gives 42.5, since no
            // time exists yet; a later 40 replaces it and 45 does not. Longest mode keeps the
            // larger time instead.
            if (bestTimeIsShortest) {
                if (completionTime < bestCompletionTime || bestCompletionTime < 0) {
                    this.bestCompletionTime = completionTime;
                }
            }
            else {
                if (completionTime > bestCompletionTime || bestCompletionTime < 0) {
                    this.bestCompletionTime = completionTime;
                }
            }

            GlobalStatistics.AllGameTime += (int)completionTime;

            SaveAllValues(true);
        }

        public void SaveAllValues(bool updateStars = false) {
            // Example: stored 1 star and 3 this run give extraStars 2, so the key becomes 3 and,
            // with updateStars, Stjarnor grows by 2. A worse run writes nothing, so stored stars
            // never drop.
            int extraStars = this.starsAchieved - this._loadedStars;

            if (extraStars > 0) {
                JEDataAccess.SetInt("starsAchieved" + name, starsAchieved);
                if (updateStars)
                    GlobalStatistics.Stjarnor += extraStars;
            }
            JEDataAccess.SetInt("bestHighScore" + name, bestHighScore);
            JEDataAccess.SetBool("levelCompleted" + name, levelCompleted);
            JEDataAccess.SetInt("bestCompletionTime" + name, (int)bestCompletionTime);
        }
    }
}
