using UnityEngine;

/// <summary>
/// Shows one achievement: it registers itself for its achievement, fires its triggers when the
/// achievement is completed (and, the first time, onFirstComplete) and shows the progress.
/// </summary>
public class JEGUIAchievementBinder : MonoBehaviour
{
	public JEAchievementManager.Achievements achievement;
	public OnTriggerInteraction onCompleted;
	public OnTriggerInteraction onFirstComplete;
	public UILabel progress;

	void Awake()
	{
		Assets.Scripts.System.Common.JEChallange.achievementGUIs[achievement] = this;
	}

	public void SetCompleted()
	{
		onCompleted.Trigger();
	}

	public void SetFirstComplete()
	{
		onFirstComplete.Trigger();
	}

	public void SetProgress(int current, int total)
	{
		if (progress != null)
			progress.text = current + "/" + total;
	}
}
