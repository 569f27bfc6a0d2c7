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
}
