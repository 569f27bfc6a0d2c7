/*
 * Runs the level-complete screen. Start moves the result slot items into their slots, pays the
 * coin reward for the stars earned, looks up the next level, compares and saves the run through
 * WriteAllData, and wires the next-level button. Update then plays three animations side by side:
 * stars revealed one per starDeltaTime tick, slot counters counted up one after another, and the
 * total score counted up over scoreTimer. The completed bit mask tracks them, with bit 1 for
 * stars, 2 for counters and 4 for score, and the component disables itself once all three are set.
 */
using Assets.Scripts.System.Level;
using Assets.Scripts.System.Security;
using GooglePlayGames;
using System;
using System.Collections.Generic;
using UnityEngine;

public class JELevelSuccess : MonoBehaviour {

    public enum BestTimeMode {
        BestTimeIsShortest,
        BestTimeIsLongest
    }

    public BestTimeMode bestTimeMode = BestTimeMode.BestTimeIsShortest;
    public JETimer starDeltaTime = new JETimer(1);
    public JETimer counterAnimationTime = new JETimer(3);
    public JETimer scoreTimer = new JETimer(5);
    public OnTriggerInteraction onlyOnceOnComplete;
    public OnTriggerInteraction star01;
    public OnTriggerInteraction star02;
    public OnTriggerInteraction star03;
    public OnTriggerInteraction levelUp;
    public OnTriggerInteraction newHighScore;

    public ButtonClicked nextLevelButton;
    public GameObject nextLevelSlot;
    public UILabel xpCollected;
    public UILabel coinsCollected;
    public UILabel score;
    public UILabel challengesCompleted;
    public bool triggerRateOnComplete = false;

    public List<GameObject> slotLocations = new List<GameObject>();
    public OnTriggerInteraction onCounterComplete;
    public OnTriggerInteraction onAllCountersComplete;

    private int starsActivated;
    private int currentSlot;
    private int currentScore;
    private string coinsCollectedInitial = string.Empty;

    private List<JELevelSuccessSlotItem> successItems = new List<JELevelSuccessSlotItem>();
    /// <summary>
    /// Bit mask of finished animations; the value 7 (1|2|4) ends Update.
    /// </summary>
    private int completed = 0;

    void Start() {

        try {
            for (int i = 0; i < slotLocations.Count; i++) {
                JELevelSuccessSlotItem item;
                // Slot items are found in a static dictionary by index and moved under the
                // matching slot location. Missing or destroyed items are skipped, so successItems
                // can be shorter than slotLocations.
                if (JELevelSuccessSlotItem.slots.TryGetValue(i, out item)) {
                    if (item == null || item.gameObject == null) {
                        continue;
                    }
                    successItems.Add(item);
                    item.gameObject.transform.parent = slotLocations[i].gameObject.transform;
                    item.gameObject.transform.localScale = Vector3.one;
                    item.gameObject.transform.localPosition = Vector3.zero;
                    item.CreateNumberText();
                }
            }
        }
        catch (Exception) {

        }
        try {
            if (successItems.Count > 0) {
                // The first counter's target is computed now. With no items, bit 2 is set so
                // Update never indexes the empty list.
                currentScore = successItems[0].CalculateScore();

            }
            else {
                completed |= 2;
            }
        }
        catch (Exception) {
            completed |= 2;
        }
        if (GlobalStatistics.CurrentLevel == null)
            Debug.LogError("Level has been incorrectly setup, there is no current level set! Add JELevelLoader at level startup!");

        if (GlobalStatistics.CurrentLevel.levelRequirments == null)
            Debug.LogError("Level has not been completed in a correct way. No Level Requirments has been set.(JELevelComplete must be added)");

        if (triggerRateOnComplete) {
            JEAppRate.TriggerRateNextMenu = true;
        }

        if (GlobalStatistics.CurrentLevel.FirstTimeCompleted) {

            onlyOnceOnComplete.Trigger();
        }


        // Captured before the star reward is added, so the label shows the run's own coins and
        // Update appends the bonus as +amount.
        coinsCollectedInitial = GlobalStatistics.CurrentLevel.CoinsCollected.ToString();
        coinsCollected.text = coinsCollectedInitial;
        xpCollected.text = GlobalStatistics.CurrentLevel.xpCollected.ToString();

        // Only the tier for the final star count is paid, not a sum: two stars add moneyEarnedTwo
        // once, to both this run's coins and AllaMynt.
        if (GlobalStatistics.CurrentLevel.starsAchieved == 1) {
            GlobalStatistics.CurrentLevel.CoinsCollected += GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedOne;
            GlobalStatistics.AllaMynt += GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedOne;
        }
        else if (GlobalStatistics.CurrentLevel.starsAchieved == 2) {
            GlobalStatistics.CurrentLevel.CoinsCollected += GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedTwo;
            GlobalStatistics.AllaMynt += GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedTwo;
        }
        else if (GlobalStatistics.CurrentLevel.starsAchieved == 3) {
            GlobalStatistics.CurrentLevel.CoinsCollected += GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedThree;
            GlobalStatistics.AllaMynt += GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedThree;
        }

        // levelInfo ends up as the next level's entry, which decides below whether the next-level
        // button is shown.
        JELevelData.JELevelRelationData levelInfo = null;
        try {
            levelInfo = GlobalStatistics.levelList.GetCurrentLevel(GlobalStatistics.CurrentLevel.name);
            GlobalStatistics.CurrentLevel.highScoreID = levelInfo.GetHighScoreID();
            GlobalStatistics.CurrentLevel.achievementID = levelInfo.GetAchievementID();
            // Get next level

            levelInfo = GlobalStatistics.levelList.GetNextLevel(GlobalStatistics.CurrentLevel.name);

        }
        catch (System.Exception e) {

        }


        // This must run before WriteAllData, which raises bestHighScore to the current score and
        // would hide the new record.
        if (GlobalStatistics.CurrentLevel.currentHighScore > GlobalStatistics.CurrentLevel.bestHighScore) {
            newHighScore.Trigger();
        }

        GlobalStatistics.AllLevelsCompleted++;
        GlobalStatistics.CurrentLevel.WriteAllData(bestTimeMode == BestTimeMode.BestTimeIsShortest);

        if (GlobalStatistics.CurrentLevel.levelUp) {
            levelUp.Trigger();

        }


        if (levelInfo != null) {
            nextLevelButton.isClicked = false;
            nextLevelButton.OnFullButtonClick += new ButtonClicked.NotificationStatus(onClick);

            if (nextLevelSlot != null && levelInfo.nextLevelRenderer != null) {
                // The preview is a copy of the next level's renderer, placed at the slot's origin
                // at unit scale.
                GameObject nextLevelPreview = GameObject.Instantiate(levelInfo.nextLevelRenderer);
                nextLevelPreview.transform.parent = nextLevelSlot.transform;
                nextLevelPreview.transform.localPosition = Vector3.zero;
                nextLevelPreview.transform.localScale = Vector3.one;
            }
            nextLevelButton.gameObject.SetActive(true);

        }
        else {
            Debug.LogWarning("No next level found!");
            nextLevelButton.gameObject.SetActive(false);

        }




    }

    public void onClick(ButtonClicked sender, bool Clicked) {

        JELevelData.JELevelRelationData nextLevel = GlobalStatistics.levelList.GetNextLevel(GlobalStatistics.CurrentLevel.name);
        Application.LoadLevel(nextLevel.levelName);




    }

    void Update() {

        // This is checked before the frame's reveal, so bit 1 is set on the frame after the last
        // star; with 0 stars it is set at once.
        if (starsActivated == GlobalStatistics.CurrentLevel.starsAchieved) {
            this.completed |= 1;
        }
        if (starDeltaTime.CheckAndUpdate()) {

            // Each tick reveals one star and shows that tier's bonus after the initial coins. For
            // example, with 3 stars the label ends as the initial count plus moneyEarnedThree.
            if (starsActivated < GlobalStatistics.CurrentLevel.starsAchieved) {
                switch (starsActivated) {
                    case 0:
                        star01.Trigger();
                        coinsCollected.text = coinsCollectedInitial + " +" + GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedOne;
                        break;
                    case 1:
                        star02.Trigger();
                        coinsCollected.text = coinsCollectedInitial + " +" + GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedTwo;
                        break;
                    case 2:
                        star03.Trigger();
                        coinsCollected.text = coinsCollectedInitial + " +" + GlobalStatistics.CurrentLevel.levelRequirments.moneyEarnedThree;
                        break;
                    default: break;

                }
                starsActivated++;
            }
        }
        if ((completed & 2) != 2) {
            if (counterAnimationTime.CheckAndUpdate()) {
                // When a counter's timer fires, the next slot's target is computed and its timer
                // restarted; after the last slot, onAllCountersComplete fires and bit 2 is set.
                // Example: 3 items take slots 0, 1 and 2, each for one counterAnimationTime
                // period.
                if (currentSlot < successItems.Count - 1) {
                    currentSlot++;
                    currentScore = successItems[currentSlot].CalculateScore();
                    onCounterComplete.Trigger();
                    counterAnimationTime.Reset();
                }
                else {
                    onAllCountersComplete.Trigger();
                    this.completed |= 2;

                }
            }
            else {
                // While the timer runs, the current slot's label shows its target scaled by the
                // timer's Factor, truncated to an int.
                successItems[currentSlot].score.text = ((int)((currentScore) * counterAnimationTime.Factor)).ToString();
            }
        }


        if (!scoreTimer.CheckAndUpdate()) {
            // The total score label counts up the same way until scoreTimer fires, which sets bit
            // 4.
            score.text = ((int)(scoreTimer.Factor * GlobalStatistics.CurrentLevel.currentHighScore)).ToString();
        }
        else {
            this.completed |= 4;
        }
        if (this.completed == (1 | 2 | 4)) {
            // Disabling the component stops Update, so the animations run only once.
            this.enabled = false;
        }
    }









}
