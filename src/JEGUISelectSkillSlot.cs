/*
 * Keeps one skill slot in step with saved data. At start it parses the skill name saved for its
 * slot index and drops that skill's icon into this slot's drag-drop container. Each frame it
 * writes back the type of its JEGUISelectSkill child, or an empty string if the slot has none.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JEGUISelectSkillSlot : MonoBehaviour 
{
	public static Dictionary<string, JEGUISelectSkill> guiSelectSkills = new Dictionary<string, JEGUISelectSkill>();
	public int skillSlot;
	bool findContainerAndPlace;
	GlobalStatistics.JESkill.Skills itemToMove;
	
	void Start()
	{
		GlobalStatistics.JESkill.Skills savedSkill = GetSkillSlot(this.skillSlot);
		if(savedSkill != GlobalStatistics.JESkill.Skills.None)
		{
			itemToMove = savedSkill;
			findContainerAndPlace = true;
			PlaceVisuals();
		}
	}
	
	public static GlobalStatistics.JESkill.Skills GetSkillSlot(int skillSlot)
	{
		string skill = Assets.Scripts.System.Security.JEDataAccess.GetString("selectSkillSlot" + skillSlot);
		if(!String.IsNullOrEmpty(skill))
		{
			try
			{
				return (GlobalStatistics.JESkill.Skills)Enum.Parse(typeof(GlobalStatistics.JESkill.Skills), skill);
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
			}			
		}
		return GlobalStatistics.JESkill.Skills.None;
	}
	
	/// <summary>
	/// Runs from Update until the icon is found, then clears findContainerAndPlace so the drop
	/// happens only once.
	/// </summary>
	void PlaceVisuals()
	{
		if(findContainerAndPlace)
		{
			JEGUISelectSkill showItem;
			if(guiSelectSkills.TryGetValue(itemToMove.ToString(), out showItem))
			{
				showItem.gameObject.transform.position = this.gameObject.transform.position;

				DragDropContainer container = this.gameObject.GetComponent<DragDropContainer>();
				JEDragDropItem dragDrop = showItem.gameObject.GetComponent<JEDragDropItem>();

				dragDrop.Drop(true, container, null, null);
				findContainerAndPlace = false;
			}
		}
	}

	void Update ()
	{	
		PlaceVisuals();
		JEGUISelectSkill usedItemSlot = this.gameObject.GetComponentInChildren<JEGUISelectSkill>();
		// With no skill child the stored name is cleared, which GetSkillSlot then reads back as
		// None.
		if(usedItemSlot == null)
		{
			Assets.Scripts.System.Security.JEDataAccess.SetString("selectSkillSlot" + skillSlot, string.Empty);
		}
		else
		{
			Assets.Scripts.System.Security.JEDataAccess.SetString("selectSkillSlot" + skillSlot, usedItemSlot.skillType.ToString());
			Assets.Scripts.System.Security.JEDataAccess.Save();
		}
	}
}
