/*
 * Fires one of two interaction triggers depending on whether the player has anything assigned in
 * the menu picked by the menu field: any of three saved item slots, any of three saved skill
 * slots, or any assigned talent stars. Update checks the state each frame, and paired flags let
 * each trigger fire only once per change of state rather than every frame.
 */
using UnityEngine;

public class JEGUINotAccessedInformation : MonoBehaviour 
{
	public enum Menu
	{
		Talents,
		Skills,
		Items
	}

	public Menu menu;
	public OnTriggerInteraction onNotUsed;
	public OnTriggerInteraction onUsed;
	public OnTriggerInteraction onNew;
	public OnTriggerInteraction onNotNew;
	bool itemAssignedShown;
	bool itemUnAssignedShow;
	bool skillsAssignedShown;
	bool skillsUnAssignedShow;
	bool starsFree;
	bool starsNotFree;
	
	void Start () 
	{
		
	}

	/// <summary>
	/// Clearing every flag makes the first Update after enabling fire the trigger for the current
	/// state again.
	/// </summary>
	void OnEnable()
	{
		itemAssignedShown = false;
		itemUnAssignedShow = false;
		skillsAssignedShown = false;
		skillsUnAssignedShow = false;
		starsFree = false;
		starsNotFree = false;
		onNotUsed.ResetTriggerInstant();
		onUsed.ResetTriggerInstant();
	}
	
	void Update () 
	{
		switch(menu)
		{
		case Menu.Talents:
			TalentUpdate();
			break;
		case Menu.Skills:
			SkillsUpdate();
			break;
		case Menu.Items:
			ItemUpdate();
			break;
		}
	}

	void ItemUpdate()
	{
		// Only slots 0 to 2 are checked; the first non-empty slot counts as used and returns, so
		// onNotUsed fires only when all three read None.
		for(int i = 0; i < 3; i++)
		{
			if(JEGUISelectItemSlot.GetItemSlot(i) != GlobalStatistics.JEItem.UsableItems.None)
			{
				if(!itemAssignedShown)
				{
					onUsed.Trigger();
					itemAssignedShown = true;
					itemUnAssignedShow = false;
				}
				return;
			}
		}
		if(!itemUnAssignedShow)
		{
			onNotUsed.Trigger();
			itemUnAssignedShow = true;
			itemAssignedShown = false;
		}
	}

	void SkillsUpdate()
	{
		for(int i = 0; i < 3; i++)
		{
			if(JEGUISelectSkillSlot.GetSkillSlot(i) != GlobalStatistics.JESkill.Skills.None)
			{
				if(!skillsAssignedShown)
				{
					onUsed.Trigger();
					skillsAssignedShown = true;
					skillsUnAssignedShow = false;
				}
				return;
			}
		}
		if(!skillsUnAssignedShow)
		{
			onNotUsed.Trigger();
			skillsUnAssignedShow = true;
			skillsAssignedShown = false;
		}
	}

	void TalentUpdate()
	{
		if(GlobalStatistics.TotalAssignedStars <= 0)
		{
			if(!starsFree)
			{
				onNotUsed.Trigger();
				starsFree = true;
				starsNotFree = false;
			}
		}
		else
		{
			if(!starsNotFree)
			{
				onUsed.Trigger();
				starsNotFree = true;
				starsFree = false;
			}
		}
	}
}
