using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the objects of the build menu: PlaceObject takes a copy of one that follows the mouse
/// over the ground, snapped to the grid, and a left click away from the menu (GUIManager.Active
/// off) places it where its squares are free. Rotate turns it a quarter, Cancel drops it.
/// </summary>
public class ObjectPlacer : MonoBehaviour
{
	public string[] names = new string[0];
	public GameObject[] objects = new GameObject[0];

	GameObject placing;

	public bool IsPlacing
	{
		get { return placing != null; }
	}

	public void PlaceObject(int index)
	{
		Cancel();
		placing = Instantiate(objects[index]);
		PlacementBase placement = placing.GetComponent<PlacementBase>();
		if (placement != null)
			placement.placeOnStartUp = false;
	}

	public void Rotate()
	{
		if (placing != null)
			placing.transform.Rotate(0.0f, 90.0f, 0.0f);
	}

	public void Cancel()
	{
		if (placing != null)
			Destroy(placing);
		placing = null;
	}

	void Update()
	{
		if (placing == null || Camera.main == null)
			return;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (ray.direction.y < 0.0f)
			placing.transform.position = TileSelector.SnapPositionToGridCenter(ray.GetPoint(-ray.origin.y / ray.direction.y));
		if (Input.GetMouseButtonDown(0) && !GUIManager.Active)
		{
			PlacementBase placement = placing.GetComponent<PlacementBase>();
			if (placement == null || placement.Place(true, null))
				placing = null;
		}
	}

	/// <summary>
	/// Walls the squares for the wall object and gives its actor, if it has one, the attack spots.
	/// </summary>
	public static void BlockAndPlaceWall(GameObject wall, List<Vector3> locationsToBlock, List<Vector3> attackLocations, ActionBase.AttackLocation.RequireAttackType attackType, float height)
	{
		foreach (Vector3 location in locationsToBlock)
			GridManager.Singleton.AddWall(location, wall);
		ActionBase actions = wall.GetComponent<ActionBase>();
		if (actions == null)
			return;
		foreach (Vector3 location in attackLocations)
			actions.attackLocations.Add(new ActionBase.AttackLocation(actions, location, attackType));
		actions.AddAttackLocationsOnGrid();
	}
}
