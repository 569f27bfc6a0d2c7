using UnityEngine;

/// <summary>
/// A skill button of the HUD, registered by its skill. The Talented talent sets how fast skills
/// recover and how many extra bullets they give.
/// </summary>
public class JEGUISkillBinder : MonoBehaviour
{
	public static float RecoverModifier = 1.0f;
	public static int skillBulletExtra = 0;

	public GlobalStatistics.JESkill.Skills skill;

	void Awake()
	{
		GlobalStatistics.guiBinderSkills[skill] = this;
	}
}
