/*
 * Applies a three-slot item selection to GlobalStatistics. The selection comes from the inspector
 * fields or, when readFromFile is set, from values stored through JEDataAccess. Update retries
 * every frame until every slot selects, then disables the non-selected items. SetAllSelectedItems
 * writes the same keys that GetAllSelectedItems reads.
 */
using UnityEngine;
using Assets.Scripts.System.Security;

public class JEDebugSelectedItems : MonoBehaviour {

	/// <summary>
	/// Set after a fully successful pass, so the next Update only turns the component off.
	/// </summary>
	private bool selected = false;
	public bool readFromFile = false;
	public GlobalStatistics.JEItem.UsableItems[] selectItem = new GlobalStatistics.JEItem.UsableItems[3];
	public bool[] itemCountDoesAffectDisc = new bool[]{true,true,true};
	public int[] itemNbr = new int[]{-1,-1,-1};
	
	// Use this for initialization
	void Start () {
		if(readFromFile){
			// Replaces the inspector selection before the first Update applies it.
			selectItem = GetAllSelectedItems();
		}
		
	}
	
	public static GlobalStatistics.JEItem.UsableItems[] GetAllSelectedItems(){
		GlobalStatistics.JEItem.UsableItems[] selected = new GlobalStatistics.JEItem.UsableItems[3];
		for(int i=0; i < 3;i++){
			
			try{
				// Keys run from selectItemSlot0 to selectItemSlot2.
				string strItem =  JEDataAccess.GetString("selectItemSlot"+i);
				if(!string.IsNullOrEmpty(strItem)){
					// Parses the member name that ToString wrote in SetAllSelectedItems.
					selected[i] = (GlobalStatistics.JEItem.UsableItems)System.Enum.Parse(typeof(GlobalStatistics.JEItem.UsableItems), strItem);
				}else
					selected[i] = GlobalStatistics.JEItem.UsableItems.None;
			
				
			}catch(System.Exception){
				
			}
		}
		return selected;
	}
	
	public static void SetAllSelectedItems(GlobalStatistics.JEItem.UsableItems[] selectItem){
		for(int i=0; i < 3;i++){
			GlobalStatistics.SelectItem(selectItem[i],i);
			JEDataAccess.SetString("selectItemSlot"+i,selectItem[i].ToString()) ;
		}
	}

	
	// Update is called once per frame
	void Update () {
		
		if(selected){
			this.enabled = false;
			return;
		}
		bool failed = false;
		for(int i=0; i < selectItem.Length;i++){
			// A failing slot does not stop the loop, and the whole pass repeats next frame.
			if(GlobalStatistics.SelectItem(selectItem[i],i) == false)
				failed = true;
			
			else {
				// These length checks let the override arrays be shorter than selectItem.
				if(itemCountDoesAffectDisc.Length>i && itemNbr.Length > i){
				
					if(GlobalStatistics.selectedItems[i] == null) continue;
					GlobalStatistics.selectedItems[i].modifyOnDisc =itemCountDoesAffectDisc[i];
					// A value of zero or less keeps the item's existing count, so the default of
					// -1 means no override.
					if(itemNbr[i]>0)
						GlobalStatistics.selectedItems[i].itemsOnLevel = itemNbr[i];
				}
			}
		}
		if(failed == false){
			selected = true;
			GlobalStatistics.DisableAllNonSelectedItems();
		}
			
		
	}
}
