using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One square of the grid: blocked by buildings, walled by walls (each known by the object that
/// placed it), occupied by the objects standing on it, and holding the attack spots on it.
/// </summary>
public class GridSquare
{
	public int X;
	public int Y;
	public int blockCount;
	public bool destructable = true;
	public List<GameObject> walls = new List<GameObject>();
	public List<GameObject> occupants = new List<GameObject>();
	public List<ActionBase.AttackLocation> attackLocations = new List<ActionBase.AttackLocation>();

	public GridSquare(int x, int y)
	{
		X = x;
		Y = y;
	}

	public Vector2 pos
	{
		get { return new Vector2(X, Y); }
	}

	public bool IsWall
	{
		get { return walls.Count > 0; }
	}

	public bool IsBlocked
	{
		get { return blockCount > 0 || IsWall; }
	}

	public bool IsOccupied
	{
		get
		{
			occupants.RemoveAll(o => o == null);
			return occupants.Count > 0;
		}
	}
}
