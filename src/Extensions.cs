using UnityEngine;

/// <summary>
/// Extension helpers of the game.
/// </summary>
public static class Extensions
{
	/// <summary>The time of the curve's last key (0 for a curve without keys).</summary>
	public static float LastKeyFrameTime(this AnimationCurve curve)
	{
		return curve.length == 0 ? 0.0f : curve.keys[curve.length - 1].time;
	}

	/// <summary>The first descendant (depth first) with the name, or null.</summary>
	public static Transform Search(this Transform parent, string name)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name)
				return child;
			Transform found = child.Search(name);
			if (found != null)
				return found;
		}
		return null;
	}
}
