using UnityEngine;

/// <summary>
/// An object standing on the grid; RemoveFromGrid takes it off its square.
/// </summary>
public class GridObject : MonoBehaviour
{
	public virtual void RemoveFromGrid()
	{
		if (GridManager.Singleton != null)
			GridManager.Singleton.RemoveGameObjectFromGrid(gameObject);
	}
}
