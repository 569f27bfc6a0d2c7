using UnityEngine;

/// <summary>
/// This example script shows how easy it is to place dragged and dropped items on surfaces such as the floor.
/// This script should be attached to the UI 3D collider surface object.
/// </summary>

[AddComponentMenu("NGUI/Examples/JE Drag and Drop Surface")]
public class JEDragDropSurface : MonoBehaviour
{
	public bool rotatePlacedObject = false;
	public bool replaceOnNewItem = true;

	void OnDrop (GameObject go)
	{
		JEDragDropItem item = go.GetComponent<JEDragDropItem>();

		if (item != null)
		{
			// Create the prefab with as a child of this object
			GameObject myNewGO = NGUITools.AddChild(gameObject, item.prefab);

			// Set the new go transform
			Transform myTrans = myNewGO.transform;
			
			// Places the item where the last UICamera ray hit this surface.
			myTrans.position = UICamera.lastHit.point;
			// Euler(90,0,0) turns local up onto the LookRotation forward, so the object's up
			// follows the surface normal.
			if (rotatePlacedObject)
				myTrans.rotation = Quaternion.LookRotation(UICamera.lastHit.normal) * Quaternion.Euler(90f, 0f, 0f);
			
			
			Destroy(go);
		}
	}
}
