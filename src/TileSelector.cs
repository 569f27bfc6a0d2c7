using UnityEngine;

/// <summary>
/// The grid's tile selection, on while the build menu is open (tilesActive); it also snaps
/// positions to the centres of the squares.
/// </summary>
public class TileSelector : MonoBehaviour
{
	public bool tilesActive;

	void Awake()
	{
		GridManager.TileSelector = this;
	}

	/// <summary>The centre of the position's square, at the position's height.</summary>
	public static Vector3 SnapPositionToGridCenter(Vector3 position)
	{
		Vector2 gridPosition = GridManager.GetGridPositionFromPosition(ref position);
		Vector3 center = GridManager.GridPositionToWorldPosition(ref gridPosition);
		center.y = position.y;
		return center;
	}
}
