using Assets.Scripts.System.Security;
using UnityEngine;

/// <summary>
/// One talent on the talent screen. Its button adds a star while free stars remain (the stars
/// earned less those assigned) and the talent is below maxStars; added stars stay temporary until
/// Done saves the talent's level.
/// </summary>
public class JEGUITalent : MonoBehaviour
{
	public Globals.Talents talent;
	public int maxStars = 5;
	public ButtonClicked addStarButton;
	/// <summary>The star sprites, shown up to the talent's level.</summary>
	public UISprite[] stars = new UISprite[0];

	int tempStars;

	void Start()
	{
		JEGUITalentResetManager.AddTalentGUI(this);
		addStarButton.OnFullButtonClick += AddStar;
		ShowStars();
	}

	void AddStar(ButtonClicked sender, bool clicked)
	{
		if (GlobalStatistics.Stjarnor - GlobalStatistics.TotalAssignedStars <= 0 || Level >= maxStars)
			return;
		tempStars++;
		GlobalStatistics.TotalAssignedStars++;
		JEGUITalentResetManager.NotifyTalentAdded();
		ShowStars();
	}

	/// <summary>The level shown: the saved level and the temporary stars.</summary>
	public int Level
	{
		get { return GlobalStatistics.ValueOfTalent(talent) + tempStars; }
	}

	void ShowStars()
	{
		for (int i = 0; i < stars.Length; i++)
			stars[i].enabled = i < Level;
	}

	public void Done()
	{
		JEDataAccess.SetInt("talent" + talent.ToString(), Level);
		tempStars = 0;
	}

	public void ResetTempStars()
	{
		GlobalStatistics.TotalAssignedStars -= tempStars;
		tempStars = 0;
		ShowStars();
	}

	/// <summary>Takes back every star of the talent; the manager returns them to the total.</summary>
	public void FullStarReset()
	{
		tempStars = 0;
		JEDataAccess.SetInt("talent" + talent.ToString(), 0);
		ShowStars();
	}
}
