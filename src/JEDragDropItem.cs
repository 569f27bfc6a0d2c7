using UnityEngine;

/// <summary>
/// A draggable icon of the loadout screens. It belongs to its owner (where it goes back to) and
/// sits in its current owner, which is the owner or a DragDropContainer.
/// </summary>
public class JEDragDropItem : MonoBehaviour
{
	public GameObject prefab;
	public GameObject owner;
	public GameObject currentOwner;

	/// <summary>
	/// Puts the icon into the container, as its rules allow: only the icons in onlyAllow (when it
	/// lists any); an occupied container takes it only when it allows a replace (the icon there
	/// goes back to its owner) or when the icon comes from one of its swapable containers (the two
	/// icons change places). Refused, or with no container, the icon goes back to its owner (or to
	/// returnTo when given). With snap the icon is placed at the container's centre, keeping its
	/// depth; released over the container it sits in, it goes back to its centre. from is the
	/// container the icon leaves; by default the one it sits in.
	/// </summary>
	public void Drop(bool snap, DragDropContainer container, DragDropContainer from = null, GameObject returnTo = null)
	{
		if (from == null && currentOwner != null)
			from = currentOwner.GetComponent<DragDropContainer>();
		if (container == null || (container.onlyAllow != null && container.onlyAllow.Length > 0
			&& System.Array.IndexOf(container.onlyAllow, this) < 0))
		{
			Leave(from);
			MoveTo(returnTo != null ? returnTo : owner, true);
			return;
		}
		JEDragDropItem occupant = container.OccupiedBy;
		if (occupant != null && occupant != this)
		{
			if (from != null && container.swapableContainers != null && System.Array.IndexOf(container.swapableContainers, from) >= 0)
			{
				from.OccupiedBy = occupant;
				occupant.MoveTo(from.gameObject, true);
			}
			else if (container.allowReplace)
			{
				occupant.MoveTo(occupant.owner, true);
				Leave(from);
			}
			else
			{
				Leave(from);
				MoveTo(returnTo != null ? returnTo : owner, true);
				return;
			}
		}
		else
		{
			Leave(from);
		}
		container.OccupiedBy = this;
		MoveTo(container.gameObject, snap);
	}

	void OnDrag(Vector2 delta)
	{
		transform.localPosition += (Vector3)delta;
	}

	/// <summary>
	/// On release the icon drops, with snap, on the container of what is under the finger (over
	/// none it goes back to its owner).
	/// </summary>
	void OnPress(bool pressed)
	{
		if (pressed)
			return;
		Collider hit = UICamera.lastHit.collider;
		Drop(true, hit != null ? hit.GetComponent<DragDropContainer>() : null);
	}

	void Leave(DragDropContainer from)
	{
		if (from != null && from.OccupiedBy == this)
			from.OccupiedBy = null;
	}

	void MoveTo(GameObject newOwner, bool snap)
	{
		currentOwner = newOwner;
		if (newOwner == null)
			return;
		transform.parent = newOwner.transform;
		if (snap)
			transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
	}
}
