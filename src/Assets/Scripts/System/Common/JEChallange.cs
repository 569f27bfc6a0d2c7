/*
 * Tracks one numbered challenge within a level and its completion flag, saved through
 * JEDataAccess. LoadFromData reads the flag. It then either calls the LoadIfNotCompleted hook or
 * replays the completed state. Subclasses decide completion in ValidateRequirement by setting
 * completed. Save then applies the rewards, stores the flag and reports completion. Completion is
 * shown on a GUI binder, assigned directly or found by BindGUI in a static registry keyed by the
 * achievement value, and is also reported to Unity's Social API.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.System.Security;

namespace Assets.Scripts.System.Common
{
    public abstract class JEChallange : MonoBehaviour
    {
        /// <summary>
        /// When set, LoadFromData keeps the completed value already on the component instead of
        /// reading saved data.
        /// </summary>
        public bool debugDoNotLoadFromFile;
        public string achievementID = string.Empty;
        public string iosAchievementID = string.Empty;

        public int challengeNbr = 1;

        public JEAchievementManager.Achievements achievement;
        public JEGUIAchievementBinder onLevelAchievement;
        public SniperUnlockables unlockSpecial;
		public JEAwards     award;

        /// <summary>
        /// Static, so every challenge shares this registry; BindGUI only reads from it, using the
        /// achievement field as the key.
        /// </summary>
        public static Dictionary<JEAchievementManager.Achievements, JEGUIAchievementBinder> achievementGUIs = new Dictionary<JEAchievementManager.Achievements, JEGUIAchievementBinder>();

        public bool IsComplete { get { return completed; } }

        public bool completed;

        /// <summary>
        /// Returns true if a binder is already assigned or one is found in the registry; returns
        /// false when neither exists.
        /// </summary>
        public bool BindGUI()
        {
            if (onLevelAchievement != null)
            {
                return true;
            }

            // TryGetValue writes straight into the field, leaving it null when the key is absent.
            if (achievementGUIs.TryGetValue(achievement, out onLevelAchievement))
            {
                // A challenge that loaded as complete before its binder was found replays
                // SetCompleted so the new binder shows it.
                if (IsComplete)
                {
                    SetCompleted();
                }

                return true;
            }

            return false;
        }

        public void LoadFromData(string level)
        {
            if (!debugDoNotLoadFromFile)
            {
                // The key joins the level text and the number, e.g. level "L3" with challengeNbr 2
                // reads "L32"; an absent key counts as not completed.
                completed = JEDataAccess.GetBool(level + challengeNbr, false);
            }

            if (!completed)
            {
                LoadIfNotCompleted();
            }
            else
            {
                SetCompleted();
            }
        }

        /// <summary>
        /// Empty by default; subclasses override it to prepare state for an unfinished challenge.
        /// </summary>
        public virtual void LoadIfNotCompleted() { }

        public void Save(string level)
        {
            // it's enabling the award object
            if (award != null)
            {
                award.enabled = true;
            }

            // it's checking if there's anything to unlock (upgrade)
            if (unlockSpecial != null)
            {
                unlockSpecial.Unlock();
            }

            // saving the level the challenge was completed
            JEDataAccess.SetBool(level + challengeNbr, completed);

            SetCompleted();

            // Runs after SetCompleted, so the binder receives its completed state before the
            // first-completion call.
            CompleteOnce();
        }

        public void CompleteOnce()
        {
            if (onLevelAchievement)
            {
                onLevelAchievement.SetFirstComplete();
            }
        }

        public void OnUnlockAchievement(bool result)
        {
            Debug.Log(string.Format("JELevelData: OnUnlockAchievement {0}", result));
        }

        public void SetCompleted()
        {
            // Reports only when an ID is set and a player is signed in; a progress of 100 marks
            // the achievement fully unlocked.
            if (achievementID != string.Empty && UnityEngine.Social.localUser.authenticated)
            {
                UnityEngine.Social.ReportProgress
                    (
                        achievementID: achievementID,
                        progress: 100.0f,
                        callback: OnUnlockAchievement
                    );
            }

            if (onLevelAchievement != null)
            {
                onLevelAchievement.SetCompleted();
            }
        }

        /// <summary>
        /// Does nothing until a binder is assigned or bound.
        /// </summary>
        public void SetProgress(int current, int total)
        {
            if (onLevelAchievement != null)
            {
                onLevelAchievement.SetProgress(current, total);
            }
        }

        /// <summary>
        /// Implementations set completed to true when the requirement is met; the shown code never
        /// sets it back to false.
        /// </summary>
        public abstract void ValidateRequirement();
    }
}
