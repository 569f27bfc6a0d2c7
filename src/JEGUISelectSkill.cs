/*
 * Registers this skill icon in the shared skill lookup, keyed by its skill type name.
 */
using UnityEngine;

public class JEGUISelectSkill : MonoBehaviour 
{
	public GlobalStatistics.JESkill.Skills skillType;

	void Start ()
	{
		JEGUISelectSkillSlot.guiSelectSkills.Remove(skillType.ToString());
		JEGUISelectSkillSlot.guiSelectSkills.Add(skillType.ToString(), this);
	}
}
