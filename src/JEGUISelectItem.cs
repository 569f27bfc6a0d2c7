/*
 * Registers each item icon in a shared lookup keyed by its item type name so slots can find it,
 * and offers static helpers that format counts from GlobalStatistics.allItems as strings.
 */
using UnityEngine;

public class JEGUISelectItem : MonoBehaviour {

	public GlobalStatistics.JEItem.UsableItems itemType;

	/// <summary>
	/// Like GetItemTotalNumber, but first calls SetupAllValues on the item; an unknown type or a
	/// count of zero or below gives "0".
	/// </summary>
	public static string GetAndReloadTotalNumber (GlobalStatistics.JEItem.UsableItems itemType)
	{
		GlobalStatistics.JEItem item;
		if(GlobalStatistics.allItems.TryGetValue(itemType, out item))
		{
			item.SetupAllValues();
			if(item.totalItems > 0)return item.totalItems.ToString();
		}
		return "0";
	}

	public static string GetItemTotalNumber (GlobalStatistics.JEItem.UsableItems itemType)
	{
		GlobalStatistics.JEItem item;
		if(GlobalStatistics.allItems.TryGetValue(itemType, out item))
			if(item.totalItems > 0)return item.totalItems.ToString();

		return "0";
	}
	
	public static string GetItemsMayCarry (GlobalStatistics.JEItem.UsableItems itemType)
	{
		GlobalStatistics.JEItem item;
		if(GlobalStatistics.allItems.TryGetValue(itemType, out item))
			if(item.ItemsMayCarry > 0)return item.ItemsMayCarry.ToString();
		
		return "0";
	}
	
	public static string GetItemsOnLevel (GlobalStatistics.JEItem.UsableItems itemType)
	{
		GlobalStatistics.JEItem item;
		if(GlobalStatistics.allItems.TryGetValue(itemType, out item))
			if(item.itemsOnLevel > 0)return item.itemsOnLevel.ToString();
		
		return "0";
	}

	void Awake ()
	{
		// Removing first keeps Add from throwing on a key that is already registered, so a later
		// component of the same type replaces the earlier one.
		JEGUISelectItemSlot.guiSelectItems.Remove(itemType.ToString());
		JEGUISelectItemSlot.guiSelectItems.Add(itemType.ToString(), this);
	}
	
	void Start ()
	{
		JEGUISelectItemSlot.guiSelectItems.Remove(itemType.ToString());
		JEGUISelectItemSlot.guiSelectItems.Add(itemType.ToString(), this);
	}
}
