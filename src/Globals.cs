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

	/// <summary>The kinds of point of interest, as bits of a mask.</summary>
	public enum POIType
	{
		Door = 2,
		ConstructionSite = 4
	}

	public enum POIStatus
	{
		NotStarted,
		EnRoute,
		Using,
		Complete
	}

	public enum TargetType
	{
		Human,
		Enemy
	}

	/// <summary>The exact kind of a target, for the results.</summary>
	public enum TargetExactType
	{
		None,
		ZombieSmall,
		ZombieMedium,
		ZombieLarge
	}

	/// <summary>How a target died; DontRegister keeps the death out of the results.</summary>
	public enum DeathType
	{
		None,
		DontRegister,
		Shot
	}

	public enum TimeFormat
	{
		MMSS
	}

	/// <summary>The seconds as text in the format, e.g. 75 seconds as "01:15" (MMSS).</summary>
	public static string TimeToFormat(float seconds, TimeFormat format)
	{
		int whole = (int)seconds;
		return (whole / 60).ToString("00") + ":" + (whole % 60).ToString("00");
	}

	/// <summary>The seconds left as hours, minutes and seconds, e.g. 3725 as "01:02:05".</summary>
	public static string TimeLeftToString(float seconds)
	{
		int whole = Mathf.Max(0, (int)seconds);
		return (whole / 3600).ToString("00") + ":" + (whole / 60 % 60).ToString("00") + ":" + (whole % 60).ToString("00");
	}

	/// <summary>How a placed object blocks its squares: as a building, or as a wall.</summary>
	public enum BlockAreaType
	{
		Building,
		Wall
	}

	/// <summary>The size of a grid square in world units.</summary>
	public const float GridSpacing = 1.0f;
	public const float EPSILON = 0.01f;

	/// <summary>The angle in degrees between two rotations.</summary>
	public static float RotationDifference(Quaternion a, Quaternion b)
	{
		return Quaternion.Angle(a, b);
	}

	/// <summary>The turn (degrees) around the vertical that takes from to the heading of to.</summary>
	public static float RotationDifferenceSignedX(Quaternion from, Quaternion to)
	{
		return Mathf.DeltaAngle(from.eulerAngles.y, to.eulerAngles.y);
	}

	/// <summary>The tilt (degrees, up positive) that takes from to the pitch of to.</summary>
	public static float RotationDifferenceSignedY(Quaternion from, Quaternion to)
	{
		return Mathf.DeltaAngle(to.eulerAngles.x, from.eulerAngles.x);
	}

	/// <summary>
	/// The actor of an object: its own ActionBase, or the one its ReferenceBase points at.
	/// </summary>
	public static bool GetActionOnObject(GameObject holder, out ActionBase action)
	{
		action = holder.GetComponent<ActionBase>();
		ReferenceBase reference = holder.GetComponent<ReferenceBase>();
		if (action == null && reference != null)
			action = reference.Actions;
		return action != null;
	}

	static GameObject terrain;
	static Collider[] terrainColliders;

	/// <summary>The ground that SampleHeight measures.</summary>
	public static void RegisterTerrain(GameObject ground)
	{
		terrain = ground;
		terrainColliders = null;
	}

	/// <summary>Takes the ground's colliders once for the level, instead of on every SampleHeight.</summary>
	public static void PreCalculateTerrainMesh()
	{
		terrainColliders = terrain != null ? terrain.GetComponentsInChildren<Collider>() : null;
	}

	/// <summary>Puts the position on the ground, offset above it.</summary>
	public static void UpdateHeight(ref Vector3 position, float offset)
	{
		position.y = SampleHeight(position) + offset;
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
		foreach (Collider ground in terrainColliders ?? terrain.GetComponentsInChildren<Collider>())
		{
			RaycastHit hit;
			if (ground.Raycast(down, out hit, float.PositiveInfinity))
				height = Mathf.Max(height, hit.point.y);
		}
		return float.IsNegativeInfinity(height) ? terrain.transform.position.y : height;
	}
}
