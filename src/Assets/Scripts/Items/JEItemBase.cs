using Assets.Scripts.System.Security;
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

		/// <summary>The save section: the stock of every item (an item never stocked stays so).</summary>
		public static int SerializeAllItems(byte[] data, int startPos)
		{
			return JEDataSerialization.SerializeSaved(data, startPos, "totItems", typeof(GlobalStatistics.JEItem.UsableItems), -1);
		}

		public static int DeserializeAllItems(byte[] data, int startPos)
		{
			return JEDataSerialization.DeserializeSaved(data, startPos, "totItems", typeof(GlobalStatistics.JEItem.UsableItems), -1);
		}

		void Awake()
		{
			item.SetupAllValues();
			GlobalStatistics.allItems[item.itemType] = item;
		}
	}
}
