using System.Collections.Generic;
using Assets.Scripts.System.Security;

/// <summary>
/// The level of detail of the graphics, saved under "LODLevel". Each registered object shows the
/// objects and fires the triggers of its reactions for the current level, and hides the objects of
/// the other levels.
/// </summary>
public static class JELevelOfDetailManager
{
	static List<JELevelOfDetailObject> objects = new List<JELevelOfDetailObject>();

	/// <summary>The saved level; the given default is saved when none is.</summary>
	public static JELevelOfDetailObject.LODLevels GetSetLODLevel(JELevelOfDetailObject.LODLevels defaultLevel)
	{
		int saved = JEDataAccess.GetInt("LODLevel", -1);
		if (saved < 0)
		{
			JEDataAccess.SetInt("LODLevel", (int)defaultLevel);
			return defaultLevel;
		}
		return (JELevelOfDetailObject.LODLevels)saved;
	}

	public static void Add(JELevelOfDetailObject lodObject)
	{
		objects.Add(lodObject);
		Apply(lodObject, GetSetLODLevel(JELevelOfDetailObject.LODLevels.High));
	}

	public static void SetDetailLevel(JELevelOfDetailObject.LODLevels level)
	{
		JEDataAccess.SetInt("LODLevel", (int)level);
		objects.RemoveAll(o => o == null);
		foreach (JELevelOfDetailObject lodObject in objects)
			Apply(lodObject, level);
	}

	static void Apply(JELevelOfDetailObject lodObject, JELevelOfDetailObject.LODLevels level)
	{
		foreach (JELevelOfDetailObject.LevelObjectOrTrigger reaction in lodObject.reactions)
		{
			if (reaction.triggerObject != null)
				reaction.triggerObject.SetActive(reaction.lodLevel == level);
			if (reaction.lodLevel == level)
				reaction.onTrigger.Trigger();
		}
	}
}
