/*
 * Refreshes a label each frame with the reloaded total count of one item type.
 */
using UnityEngine;

public class JEGUISelectItemInfo : MonoBehaviour 
{
	public GlobalStatistics.JEItem.UsableItems itemType;
	public UILabel totalAmount;

	void Start ()
	{
		Update();
	}

	void Update () 
	{
		if(totalAmount != null)
			totalAmount.text = JEGUISelectItem.GetAndReloadTotalNumber(itemType);
	}
}
