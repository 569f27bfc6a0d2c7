/*
 * Registers itself with GlobalStatistics under its usage form during Awake, then deactivates its
 * GameObject. It stays hidden until other code activates it.
 */
using UnityEngine;
using Assets.Scripts.System.Security;

public class JEGUIItemBinder : MonoBehaviour {
	
	public GlobalStatistics.JEItem.UsageForm usage;
	public GlobalStatistics.JEItem.UsableItems item;
	public OnTriggerInteraction onEmpty;
	public OnTriggerInteraction onItems;
	public OnTriggerInteraction onConsumed;
	public UILabel itemNbrLabel;
	public ButtonClicked itemButtonSelection;
	// Use this for initialization
	void Awake () {
		if(itemNbrLabel == null || itemButtonSelection == null){
			throw new UnityEngine.UnityException("Please check the variables on the JEGUIItemBinder-script on "+this.gameObject.name);
		}
		
		GlobalStatistics.RegisterBinder(usage,this);
		this.gameObject.SetActive(false);
	}
}
