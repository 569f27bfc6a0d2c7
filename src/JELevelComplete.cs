using UnityEngine;

/// <summary>
/// Completes the current level when enabled (at the level's end) and gives it its requirements:
/// the coins won with one, two or three stars.
/// </summary>
public class JELevelComplete : MonoBehaviour
{
	public int moneyEarnedOne = 100;
	public int moneyEarnedTwo = 200;
	public int moneyEarnedThree = 300;

	void OnEnable()
	{
		if (GlobalStatistics.CurrentLevel == null)
			return;
		GlobalStatistics.CurrentLevel.levelRequirments = this;
		GlobalStatistics.CurrentLevel.LevelCompleted = true;
	}
}
