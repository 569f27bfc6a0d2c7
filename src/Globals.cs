using UnityEngine;

/// <summary>
/// Shared helpers and enums of the game.
/// </summary>
public static class Globals
{
	/// <summary>Actions in the world that can fire a trigger.</summary>
	public enum AffectingAction
	{
		Throw
	}

	/// <summary>The talents the player spends stars on.</summary>
	public enum Talents
	{
		Backpack,
		Balance,
		Bullets,
		Coins,
		Damage,
		FasterBullets,
		Grip,
		Health,
		Luck,
		PiercingBullets,
		PowerCharge,
		SwiftHands,
		Talented,
		XPBonus
	}

	static GameObject terrain;

	/// <summary>The ground that SampleHeight measures.</summary>
	public static void RegisterTerrain(GameObject ground)
	{
		terrain = ground;
	}

	/// <summary>
	/// The height of the registered ground under the position: the highest of its colliders
	/// straight below a point far above, or the ground object's own height where none is hit.
	/// Without a registered ground it is 0.
	/// </summary>
	public static float SampleHeight(Vector3 position)
	{
		if (terrain == null)
			return 0.0f;
		float height = float.NegativeInfinity;
		Ray down = new Ray(new Vector3(position.x, 100000.0f, position.z), Vector3.down);
		foreach (Collider ground in terrain.GetComponentsInChildren<Collider>())
		{
			RaycastHit hit;
			if (ground.Raycast(down, out hit, float.PositiveInfinity))
				height = Mathf.Max(height, hit.point.y);
		}
		return float.IsNegativeInfinity(height) ? terrain.transform.position.y : height;
	}
}
