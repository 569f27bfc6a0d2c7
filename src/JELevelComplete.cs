using UnityEngine;

/// <summary>
/// Completes the current level when enabled (at the level's end) and gives it its requirements:
/// the coins won with one, two or three stars and the score each star needs.
/// </summary>
public class JELevelComplete : MonoBehaviour
{
	public int moneyEarnedOne = 100;
	public int moneyEarnedTwo = 200;
	public int moneyEarnedThree = 300;
	public int scoreNeededOne;
	public int scoreNeededTwo;
	public int scoreNeededThree;

	void OnEnable()
	{
		if (GlobalStatistics.CurrentLevel == null)
			return;
		GlobalStatistics.CurrentLevel.levelRequirments = this;
		GlobalStatistics.CurrentLevel.LevelCompleted = true;
		foreach (JELevelSuccessSlotItem row in JELevelSuccessSlotItem.slots.Values)
			row.AddScore();
		int score = GlobalStatistics.CurrentLevel.currentHighScore;
		GlobalStatistics.CurrentLevel.starsAchieved = (score >= scoreNeededOne ? 1 : 0) + (score >= scoreNeededTwo ? 1 : 0) + (score >= scoreNeededThree ? 1 : 0);
	}
}
