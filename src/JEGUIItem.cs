using UnityEngine;
using Assets.Scripts.System.Security;

public class JEGUIItem : MonoBehaviour {
	
	public UILabel itemsNbr;
	public GlobalStatistics.JEItem.UsableItems itemType;
	// Use this for initialization
	void Start () {
		if(itemsNbr == null){
			this.enabled = false;
			throw new UnityEngine.UnityException("Must connect itemsNbr at "+this.gameObject.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Re-read every frame, so the label follows saved totals; a missing key shows 0.
		int nbr = JEDataAccess.GetInt("totItems"+itemType.ToString(),0);
		itemsNbr.text = nbr.ToString();
	}
}
