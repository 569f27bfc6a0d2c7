/*
 * On a failed level, counts the game over, adds the run's play time to the global total, fires the
 * level-up effect if one was earned, saves stored data and shows the run's coins and XP.
 */
using Assets.Scripts.System.Security;
using UnityEngine;

public class JELevelGameOver : MonoBehaviour {
    public UILabel xpCollected;
    public UILabel coinsCollected;
    public OnTriggerInteraction levelUp;

    void Start() {

        GlobalStatistics.AllLevelsGameOver++;
        GlobalStatistics.AllGameTime += (int)GlobalStatistics.CurrentLevel.currentPlayTime;

        if (GlobalStatistics.CurrentLevel.levelUp) {
            levelUp.Trigger();

        }
        JEDataAccess.Save();


        coinsCollected.text = GlobalStatistics.CurrentLevel.CoinsCollected.ToString();
        xpCollected.text = GlobalStatistics.CurrentLevel.xpCollected.ToString();

    }

}
