/*
 * Seeds the stored item totals in Awake from the item and nbr lists, which are paired by index.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.System.Security;

public class JEItemStartUp : MonoBehaviour {
	
	public bool write = true;
	public bool writeOnlyIfMissing = true;
	public List<GlobalStatistics.JEItem.UsableItems> item = new List<GlobalStatistics.JEItem.UsableItems>();
	public List<int> nbr = new List<int>();
	
	void Awake(){
		if(write==false)
			return;
		for(int i = 0; i < item.Count;i++){
			// Entries set to None are skipped.
			if(item[i] != GlobalStatistics.JEItem.UsableItems.None){
				// A result of -1 marks a missing key, so existing totals are kept.
				if(writeOnlyIfMissing && JEDataAccess.GetInt("totItems" + item[i].ToString(),-1) != -1)
					continue;
				
				JEDataAccess.SetInt("totItems" + item[i].ToString(), nbr[i]);
			}
		}
	}
	
	
}
