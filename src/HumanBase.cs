using UnityEngine;

/// <summary>
/// A human walking the grid: it is sent to a position, holds it if asked, and can be pushed.
/// </summary>
public class HumanBase : WalkBase
{
	bool holdTargetPosition;

	/// <summary>Whether the human stays at the position it was sent to.</summary>
	public bool HoldTargetPosition
	{
		get { return holdTargetPosition; }
		set { holdTargetPosition = value; }
	}

	/// <summary>Sends the human to the position; false when its square is blocked and refuseBlocked is set.</summary>
	public bool SetWalkLocation(Vector3 position, bool snap, bool refuseBlocked)
	{
		return SetPath(transform.position, position, null, snap, false, refuseBlocked);
	}

	/// <summary>Moves the human by strength along the direction, unless that square is blocked.</summary>
	public void Push(float strength, Vector3 direction)
	{
		Vector3 pushed = transform.position + direction.normalized * strength;
		if (GridManager.IsLocationBlocked(pushed))
			return;
		transform.position = pushed;
		if (GridManager.Singleton != null)
			GridManager.Singleton.AddGameObjectToLocation(pushed, gameObject);
		if (IsWalking)
			SetPath(pushed, destination, target, false, false, false);
	}
}
