/*
 * Links a GUI weapon binder to the SniperWeapon registered for its weapon type, then hides itself
 * until a HUD slot activates it.
 */
using UnityEngine;

public class JEGUIWeaponBinder : MonoBehaviour {
	public GlobalStatistics.JEWeapon.UsageForm usage;
	public GlobalStatistics.JEWeapon.Weapons weaponType;
	public OnTriggerInteraction Active;
	public OnTriggerInteraction DeActivate;
	public ButtonClicked buttonClicked;

	void Awake () {
		if (buttonClicked == null) { 
			throw new UnityException("Please check the variables on the SniperWeapon-script on "+gameObject.name);
		}
		SniperWeapon tFound;
		if (GlobalStatistics.guiBinderWeapons.TryGetValue(weaponType, out tFound)) {

		}
		if (tFound == null) {
			Debug.LogError("No weapon found for binder "+weaponType.ToString());
		} else {
			tFound.weaponBinder = this;
		}
	
		// Deactivated here; JEHUDWeaponSlot.WeaponSlotBind reparents and reactivates it.
		gameObject.SetActive(false);
	}
}
