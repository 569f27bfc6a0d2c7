using UnityEngine;

/// <summary>
/// Walks its object in a straight line to the end of its path, at walkingSpeed (or runSpeed), on
/// the grid; each frame it also drives its POIController, and while a point of interest is in
/// use the walker is off the grid and does not walk.
/// </summary>
public class WalkBase : MonoBehaviour
{
	public float walkingSpeed = 1.5f;
	public float runSpeed = 3.0f;
	public string walkAnimation = "walk";

	protected Vector3 destination;
	protected ActionBase target;
	bool walking;
	bool running;
	POIController poiController;

	public POIController POIController
	{
		get
		{
			if (poiController == null)
				poiController = new POIController(this);
			return poiController;
		}
	}

	public bool IsWalking
	{
		get { return walking; }
	}

	/// <summary>
	/// Sets the walk from one point to another (snapped to the square's centre when snap is set),
	/// running when asked, towards an actor when one is given. Refused (false) when blocked is
	/// set and the end square is blocked.
	/// </summary>
	public bool SetPath(Vector3 from, Vector3 to, ActionBase towards, bool snap, bool run, bool refuseBlocked)
	{
		if (snap)
			to = TileSelector.SnapPositionToGridCenter(to);
		if (refuseBlocked && GridManager.IsLocationBlocked(to))
			return false;
		transform.position = from;
		destination = new Vector3(to.x, from.y, to.z);
		target = towards;
		running = run;
		walking = true;
		return true;
	}

	/// <summary>Moves the transform towards the target at the speed; returns the distance left.</summary>
	public static float WalkInsidePOI(Transform walker, float speed, Vector3 target)
	{
		walker.position = Vector3.MoveTowards(walker.position, target, speed * Time.deltaTime);
		return Vector3.Distance(walker.position, target);
	}

	protected virtual void Update()
	{
		bool usingPOI = POIController.POIStatus == Globals.POIStatus.Using;
		if (usingPOI && GridManager.Singleton != null)
			GridManager.Singleton.RemoveGameObjectFromGrid(gameObject);
		POIController.UpdatePOI(walkingSpeed, walkAnimation);
		if (usingPOI || !walking)
			return;
		if (WalkInsidePOI(transform, running ? runSpeed : walkingSpeed, destination) < Globals.EPSILON)
			walking = false;
		if (GridManager.Singleton != null)
			GridManager.Singleton.AddGameObjectToLocation(transform.position, gameObject);
	}
}
