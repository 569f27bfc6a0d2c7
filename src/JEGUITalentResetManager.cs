/*
 * Coordinates a set of talent widgets. Each widget registers through the static AddTalentGUI, and
 * each button click is passed on to every registered talent. A shared flag makes talentsAdded fire
 * only once until a reset or Done clears it. Awake must run before any static call, since both
 * static methods go through controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class JEGUITalentResetManager : MonoBehaviour {
	private static JEGUITalentResetManager controller;
	public ButtonClicked resetTempButton;
	public ButtonClicked fullResetButton;
	public ButtonClicked doneButton;
	public OnTriggerInteraction talentsAdded;
	public OnTriggerInteraction tempTalentsReset;
	public OnTriggerInteraction fullTalentReset;
	public bool setDebugValues = false;
	public int debugTotalStars = 30;
	
	private bool triggeredAddedTalent = false;
	
	List<JEGUITalent> talents = new List<JEGUITalent>();
	public static void AddTalentGUI(JEGUITalent talent)
	{
		controller.talents.Add(talent);
	}
	/// <summary>
	/// Fires talentsAdded only for the first added talent since the flag was last cleared.
	/// </summary>
	public static void NotifyTalentAdded()
	{
		if(!controller.triggeredAddedTalent)
		{
			controller.talentsAdded.Trigger();
			controller.triggeredAddedTalent = true;
		}
	}
	void Awake()
	{
		controller = this;
		if(setDebugValues)
		{
			GlobalStatistics.Stjarnor = debugTotalStars;
		}
	}
	// Use this for initialization
	void Start () 
	{
		resetTempButton.OnFullButtonClick = TempResetButtonClicked;
		fullResetButton.OnFullButtonClick = FullResetButtonClicked;
		// += keeps any handler already attached to doneButton, while the two reset buttons have
		// their handlers replaced.
		doneButton.OnFullButtonClick += DoneButtonClicked;
	}
	void OnDisable()
	{
		// Disabling commits the talents as a Done click would, and rearms the talentsAdded flag.
		DoneButtonClicked(null,true);
	}
	void DoneButtonClicked(ButtonClicked sender, bool Clicked)
	{
		foreach( var talent in talents )
		{
			talent.Done();
		}
		controller.triggeredAddedTalent = false;
	}
	void FullResetButtonClicked(ButtonClicked sender, bool Clicked)
	{
		foreach( var talent in talents )
		{
			talent.FullStarReset();
		}
		// A full reset also zeroes the global assigned-star count, which the temp reset leaves
		// alone.
		GlobalStatistics.TotalAssignedStars = 0;
		controller.triggeredAddedTalent = false;
		fullTalentReset.Trigger();
	}
	void TempResetButtonClicked(ButtonClicked sender, bool Clicked)
	{
		foreach( var talent in talents )
		{
			talent.ResetTempStars();
		}
		controller.triggeredAddedTalent = false;
		tempTalentsReset.Trigger();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
