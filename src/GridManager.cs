using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The grid the buildings and humans stand on: squares of Globals.GridSpacing, square (x, y)
/// covering world x from x * GridSpacing and z from y * GridSpacing, for x and y from -halfSize
/// to halfSize - 1. Outside it everything counts as blocked. It also keeps the circles of the
/// humans and enemies that the player's movement steers around.
/// </summary>
public class GridManager : MonoBehaviour
{
	/// <summary>A human or enemy as a circle on the ground.</summary>
	public class SphereObject
	{
		public Globals.TargetType type;
		public GameObject gameObject;
		public float radius;
	}

	public static GridManager Singleton;
	public static TileSelector TileSelector;
	static List<SphereObject> spheres = new List<SphereObject>();

	public int halfSize = 50;
	Dictionary<int, GridSquare> squares = new Dictionary<int, GridSquare>();
	Dictionary<GameObject, GridSquare> standing = new Dictionary<GameObject, GridSquare>();

	void Awake()
	{
		Singleton = this;
	}

	public static void ClearAllStaticReferences()
	{
		Singleton = null;
		TileSelector = null;
		spheres.Clear();
	}

	public static void AddObject(Globals.TargetType type, GameObject gameObject, float radius)
	{
		SphereObject sphere = new SphereObject();
		sphere.type = type;
		sphere.gameObject = gameObject;
		sphere.radius = radius;
		spheres.Add(sphere);
	}

	public static IEnumerable<SphereObject> Enemies
	{
		get
		{
			spheres.RemoveAll(s => s.gameObject == null);
			return spheres.FindAll(s => s.type == Globals.TargetType.Enemy);
		}
	}

	public static Vector2 GetGridPositionFromPosition(ref Vector3 position)
	{
		return new Vector2(Mathf.Floor(position.x / Globals.GridSpacing), Mathf.Floor(position.z / Globals.GridSpacing));
	}

	/// <summary>The centre of the square, on the ground (y 0).</summary>
	public static Vector3 GridPositionToWorldPosition(int x, int y)
	{
		return new Vector3((x + 0.5f) * Globals.GridSpacing, 0.0f, (y + 0.5f) * Globals.GridSpacing);
	}

	public static Vector3 GridPositionToWorldPosition(ref Vector2 gridPosition)
	{
		return GridPositionToWorldPosition((int)gridPosition.x, (int)gridPosition.y);
	}

	public bool TryGetSquare(int x, int y, out GridSquare square)
	{
		square = null;
		if (x < -halfSize || x >= halfSize || y < -halfSize || y >= halfSize)
			return false;
		int key = (x + halfSize) * 2 * halfSize + y + halfSize;
		if (!squares.TryGetValue(key, out square))
		{
			square = new GridSquare(x, y);
			squares[key] = square;
		}
		return true;
	}

	public static bool TryGetSquare(Vector2 gridPosition, out GridSquare square)
	{
		square = null;
		return Singleton != null && Singleton.TryGetSquare((int)gridPosition.x, (int)gridPosition.y, out square);
	}

	public static bool GetSquare(Vector3 position, out GridSquare square)
	{
		return TryGetSquare(GetGridPositionFromPosition(ref position), out square);
	}

	public static bool AreLocationsOnSameGridSquare(Vector3 a, Vector3 b)
	{
		return GetGridPositionFromPosition(ref a) == GetGridPositionFromPosition(ref b);
	}

	public static bool IsLocationBlocked(Vector3 position)
	{
		GridSquare square;
		return !GetSquare(position, out square) || square.IsBlocked;
	}

	public static bool IsLocationOccupied(Vector3 position)
	{
		GridSquare square;
		return GetSquare(position, out square) && square.IsOccupied;
	}

	/// <summary>The object now stands on the square at the position (and on no other).</summary>
	public void AddGameObjectToLocation(Vector3 position, GameObject gameObject)
	{
		GridSquare square;
		if (!GetSquare(position, out square))
			return;
		RemoveGameObjectFromGrid(gameObject);
		square.occupants.Add(gameObject);
		standing[gameObject] = square;
	}

	public void RemoveGameObjectFromGrid(GameObject gameObject)
	{
		GridSquare square;
		if (standing.TryGetValue(gameObject, out square))
		{
			square.occupants.Remove(gameObject);
			standing.Remove(gameObject);
		}
	}

	public void BlockLocation(ActionBase.BlockedLocation location, bool destructable)
	{
		GridSquare square;
		if (GetSquare(location.Position, out square))
		{
			square.blockCount++;
			square.destructable = destructable;
		}
	}

	public void UnBlockLocation(ActionBase.BlockedLocation location)
	{
		GridSquare square;
		if (GetSquare(location.Position, out square) && square.blockCount > 0)
			square.blockCount--;
	}

	/// <summary>Makes the square a wall of the object that placed it.</summary>
	public void AddWall(Vector3 position, GameObject identifier)
	{
		GridSquare square;
		if (GetSquare(position, out square))
			square.walls.Add(identifier);
	}

	public void RemoveWall(Vector3 position, GameObject identifier)
	{
		GridSquare square;
		if (GetSquare(position, out square))
			square.walls.Remove(identifier);
	}

	/// <summary>Puts the spot on its square; a spot already there is not added twice.</summary>
	public void AddAttackLocation(ActionBase.AttackLocation location)
	{
		GridSquare square;
		if (GetSquare(location.Position, out square) && !square.attackLocations.Contains(location))
			square.attackLocations.Add(location);
	}

	public void RemoveAttackLocation(ActionBase.AttackLocation location)
	{
		GridSquare square;
		if (GetSquare(location.Position, out square))
			square.attackLocations.Remove(location);
	}
}
