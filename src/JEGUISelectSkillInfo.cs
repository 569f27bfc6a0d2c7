/*
 * Holds only an inspector-set skill type; it has no methods.
 */
using UnityEngine;

public class JEGUISelectSkillInfo : MonoBehaviour 
{
	public GlobalStatistics.JESkill.Skills skillType;
}
