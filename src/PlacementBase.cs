using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places an object on the grid: its footprint (the squares PlacementByObjects gives, or its own
/// square) is blocked, the squares around it become attack spots and its doors become points of
/// interest of its building.
/// </summary>
public class PlacementBase : MonoBehaviour
{
	public bool placeOnStartUp = true;
	public BuildingDoor[] poiDoors = new BuildingDoor[0];
	public List<Vector3> locationsToBlock = new List<Vector3>();
	public List<Vector3> attackLocations = new List<Vector3>();
	public ActionBase.AttackLocation.RequireAttackType attackType;
	public float height;

	void Start()
	{
		if (placeOnStartUp)
			Place(false, null);
	}

	/// <summary>The centres of the squares the object covers.</summary>
	List<Vector3> Footprint(PlacementByObjects byObjects)
	{
		List<Vector3> squares = new List<Vector3>();
		Vector3[] points = byObjects != null ? byObjects.GetPositions() : new Vector3[] { transform.position };
		if (byObjects == null || byObjects.singleLocations || points.Length == 1)
		{
			foreach (Vector3 point in points)
				squares.Add(TileSelector.SnapPositionToGridCenter(point));
		}
		else if (byObjects.line || points.Length == 2)
		{
			int steps = Mathf.CeilToInt(Vector3.Distance(points[0], points[points.Length - 1]) / Globals.GridSpacing);
			for (int i = 0; i <= steps; i++)
				squares.Add(TileSelector.SnapPositionToGridCenter(Vector3.Lerp(points[0], points[points.Length - 1], steps == 0 ? 0 : (float)i / steps)));
		}
		else
		{
			Vector3 min = points[0], max = points[0];
			foreach (Vector3 point in points)
			{
				min = Vector3.Min(min, point);
				max = Vector3.Max(max, point);
			}
			// Inside only: the squares whose centres lie within the corners; else all they touch.
			float inset = byObjects.insideOnly ? Globals.GridSpacing * 0.5f : 0.0f;
			for (float x = min.x + inset; x <= max.x - inset + Globals.EPSILON; x += Globals.GridSpacing)
				for (float z = min.z + inset; z <= max.z - inset + Globals.EPSILON; z += Globals.GridSpacing)
					squares.Add(TileSelector.SnapPositionToGridCenter(new Vector3(x, 0.0f, z)));
		}
		List<Vector3> distinct = new List<Vector3>();
		foreach (Vector3 square in squares)
		{
			Vector3 flat = new Vector3(square.x, 0.0f, square.z);
			if (!distinct.Contains(flat))
				distinct.Add(flat);
		}
		return distinct;
	}

	/// <summary>
	/// Works out the footprint and places the object; when validate is set, a footprint square
	/// that is blocked refuses the placement (false). The doors are given to the building of
	/// actionHolder (by default this object).
	/// </summary>
	public bool Place(bool validate, GameObject actionHolder)
	{
		PlacementByObjects byObjects = GetComponent<PlacementByObjects>();
		List<Vector3> footprint = Footprint(byObjects);
		if (validate)
		{
			foreach (Vector3 square in footprint)
			{
				if (GridManager.IsLocationBlocked(square))
					return false;
			}
		}
		locationsToBlock = footprint;
		attackLocations = new List<Vector3>();
		foreach (Vector3 square in footprint)
		{
			for (int x = -1; x <= 1; x++)
			{
				for (int z = -1; z <= 1; z++)
				{
					Vector3 around = square + new Vector3(x * Globals.GridSpacing, 0.0f, z * Globals.GridSpacing);
					if (!footprint.Contains(around) && !attackLocations.Contains(around))
						attackLocations.Add(around);
				}
			}
		}
		if (byObjects != null)
		{
			attackType = byObjects.attackType;
			if (byObjects.height != null && byObjects.height.Length > 0)
				height = byObjects.height[0];
		}
		poiDoors = GetComponentsInChildren<BuildingDoor>();
		foreach (BuildingDoor door in poiDoors)
			door.CalculatePOIPositions(actionHolder != null ? actionHolder : gameObject);
		UseBlockedLocationsAndPlace();
		return true;
	}

	/// <summary>
	/// Blocks the footprint through the object's actor (or directly when it has none) and gives
	/// the actor its attack spots.
	/// </summary>
	public virtual void UseBlockedLocationsAndPlace()
	{
		ActionBase actions = GetComponent<ActionBase>();
		if (actions == null)
		{
			foreach (Vector3 location in locationsToBlock)
				GridManager.Singleton.BlockLocation(new ActionBase.BlockedLocation(location), true);
			return;
		}
		foreach (Vector3 location in locationsToBlock)
			actions.blockedLocations.Add(new ActionBase.BlockedLocation(location));
		actions.BlockSpace();
		foreach (Vector3 location in attackLocations)
			actions.attackLocations.Add(new ActionBase.AttackLocation(actions, location, attackType));
		actions.AddAttackLocationsOnGrid();
	}
}
