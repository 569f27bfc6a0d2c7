using Assets.Scripts.System.Security;

/// <summary>
/// The skills in the HUD's three skill slots, as the loadout saved them ("selectSkillSlot" plus
/// the slot), and their save section.
/// </summary>
public static class JEHUDSkillSlot
{
	const int slots = 3;

	public static int SerializeSelectedSkills(byte[] data, int startPos)
	{
		startPos = JEDataSerialization.Serialize(data, startPos, slots);
		for (int i = 0; i < slots; i++)
			startPos = JEDataSerialization.Serialize(data, startPos, (int)JEGUISelectSkillSlot.GetSkillSlot(i));
		return startPos;
	}

	public static int DeserializeSelectedSkills(byte[] data, int startPos)
	{
		int count = JEDataSerialization.DeserializeInt(data, ref startPos);
		for (int i = 0; i < count; i++)
		{
			GlobalStatistics.JESkill.Skills skill = (GlobalStatistics.JESkill.Skills)JEDataSerialization.DeserializeInt(data, ref startPos);
			JEDataAccess.SetString("selectSkillSlot" + i, skill == GlobalStatistics.JESkill.Skills.None ? string.Empty : skill.ToString());
		}
		return startPos;
	}
}
