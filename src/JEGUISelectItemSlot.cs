/*
 * Keeps one item slot in step with saved data. At start it reads the item name saved for its slot
 * index and moves that item's icon into this slot. Each frame it writes back the type of its
 * JEGUISelectItem child, or an empty string if it has none, and shows the level count and carry
 * limit in a label.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JEGUISelectItemSlot : MonoBehaviour 
{
	public static Dictionary<string, JEGUISelectItem> guiSelectItems = new Dictionary<string, JEGUISelectItem>();
	public int itemSlot;
	public UILabel carryVsTotal;
	public string separator = "/";
	bool findContainerAndPlace;
	GlobalStatistics.JEItem.UsableItems itemToMove;

	void Start()
	{
		GlobalStatistics.JEItem.UsableItems slotItem = GetItemSlot(itemSlot);
		if(slotItem != GlobalStatistics.JEItem.UsableItems.None)
		{
			itemToMove = slotItem;
			findContainerAndPlace = true;
			TryToPosition();
		}
	}
	
	/// <summary>
	/// A missing or empty stored value, or one that fails to parse (logged as an error), gives
	/// None.
	/// </summary>
	public static GlobalStatistics.JEItem.UsableItems GetItemSlot(int itemSlot)
	{
		string item = Assets.Scripts.System.Security.JEDataAccess.GetString("selectItemSlot" + itemSlot);
		if(!String.IsNullOrEmpty(item))
		{
			try
			{
				return (GlobalStatistics.JEItem.UsableItems)Enum.Parse(typeof(GlobalStatistics.JEItem.UsableItems), item);
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
			}			
		}
		return GlobalStatistics.JEItem.UsableItems.None;
	}

	/// <summary>
	/// Update retries this each frame until the icon for itemToMove appears in guiSelectItems,
	/// because it may not be registered yet when Start calls it.
	/// </summary>
	public void TryToPosition()
	{
		if(findContainerAndPlace)
		{
			JEGUISelectItem showItem;
			if(guiSelectItems.TryGetValue(itemToMove.ToString(), out showItem))
			{
				showItem.gameObject.transform.position = this.gameObject.transform.position;

				DragDropContainer container = this.gameObject.GetComponent<DragDropContainer>();
				JEDragDropItem dragDrop = showItem.gameObject.GetComponent<JEDragDropItem>();

				dragDrop.Drop(true, container, null, null);
				findContainerAndPlace = false;
			}
		}
	}

	void Update ()
	{
		TryToPosition();
		JEGUISelectItem usedItemSlot = this.gameObject.GetComponentInChildren<JEGUISelectItem>();
		if(usedItemSlot == null)
		{
			carryVsTotal.text = "0" + separator + "0";
			Assets.Scripts.System.Security.JEDataAccess.SetString("selectItemSlot" + itemSlot, string.Empty);
		}
		else
		{
			Assets.Scripts.System.Security.JEDataAccess.SetString("selectItemSlot" + itemSlot, usedItemSlot.itemType.ToString());
			Assets.Scripts.System.Security.JEDataAccess.Save();
			carryVsTotal.text = JEGUISelectItem.GetItemsOnLevel(usedItemSlot.itemType) + separator + JEGUISelectItem.GetItemsMayCarry(usedItemSlot.itemType);
		}
	}
}
