using UnityEngine;

namespace Assets.Scripts.Items
{
	/// <summary>
	/// An item in a level: it reads the item's saved stock and registers it by type in
	/// GlobalStatistics.allItems.
	/// </summary>
	public class JEItemBase : MonoBehaviour
	{
		public GlobalStatistics.JEItem item = new GlobalStatistics.JEItem();

		void Awake()
		{
			item.SetupAllValues();
			GlobalStatistics.allItems[item.itemType] = item;
		}
	}
}
