/*
 * Gathers marker objects whose world positions outline a placement area. Markers are used as
 * single points, a line, or corners, and come with area and attack type settings.
 */
using UnityEngine;

public class PlacementByObjects : MonoBehaviour {
	public enum PlacementForm
	{
		SinglePoints,
		Line,
		Square
	}
	
	public Globals.BlockAreaType areaType;
	public ActionBase.AttackLocation.RequireAttackType attackType;
	
	public bool singleLocations;
	public GameObject[] positions = new GameObject[4];
	public float[] height;
	public bool line;
	public bool insideOnly = true;
	
	private void Start()
	{
		if (!singleLocations)
		{
			// When neither single locations nor a line is chosen, exactly 1, 2 or 4 markers are
			// accepted, and any other count throws at Start.
			if (!line && positions.Length != 1 && positions.Length != 4 && positions.Length != 2)
			{
				throw new UnityException("You must have either 4 corners, 2 points for a line or one point in the placement by object(s) script!");
			}
		}
	}

	public Vector3[] GetPositions()
	{
		Vector3[] temp = new Vector3[positions.Length];
		for (int i = 0; i < temp.Length; i++)
		{
			// Each slot must hold an object, because every element's transform is read.
			temp[i] = positions[i].transform.position;
		}
		return temp;
	}
}
