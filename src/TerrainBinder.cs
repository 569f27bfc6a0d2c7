/*
 * Passes its object to Globals.RegisterTerrain on load and after each inspector change, even in
 * edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]

public class TerrainBinder : MonoBehaviour {
	private int terrainLayer;
	
	void Awake()
	{
		Globals.RegisterTerrain(gameObject);
	}
	
	void OnValidate()
	{
		Globals.RegisterTerrain(gameObject);
	}
}
