/*
 * Chooses which weapon a HUD slot shows and moves that weapon's GUI binder into it. Awake
 * registers the slot with SniperWeaponSwitcher and picks the weapon: the debug list when one
 * exists, otherwise forceBinding's autoBoundWeapon, otherwise the saved choice. Update then
 * retries WeaponSlotBind until the weapon's binder is registered, after which the component
 * disables itself.
 */
using UnityEngine;
using System;
using Assets.Scripts.System.Security;

public class JEHUDWeaponSlot : MonoBehaviour {

	public int weaponSlot = 0;
	public bool forceBinding = false;
	public GlobalStatistics.JEWeapon.Weapons autoBoundWeapon;
	public JEGUIWeaponBinder autoBoundWeaponObject;

	private GlobalStatistics.JEWeapon.Weapons itemToMove = GlobalStatistics.JEWeapon.Weapons.None;
	private bool findContainerAndPlace = false;

	void Awake() {
		SniperWeaponSwitcher.weaponSlotsUsed[weaponSlot] = this;
		InitialBind();
	}

	private void InitialBind() {
		if (JEDebugSelectedWeapons.debugWeapons != null && JEDebugSelectedWeapons.debugWeapons.weapons != null) {
			forceBinding = true;
			// Slots beyond the debug array keep their Inspector autoBoundWeapon, but forceBinding
			// is still set, so saved choices are ignored.
			if (JEDebugSelectedWeapons.debugWeapons.weapons.Length > weaponSlot) {
				autoBoundWeapon = JEDebugSelectedWeapons.debugWeapons.weapons[weaponSlot];
			}
		}
		if (forceBinding) {
			// A forced None leaves the slot empty and also skips the slot-0 default below.
			if (autoBoundWeapon == GlobalStatistics.JEWeapon.Weapons.None) return;
			Debug.Log("WeaponSlot "+weaponSlot+" forced to "+autoBoundWeapon);
			findContainerAndPlace = true;
			itemToMove = autoBoundWeapon;
		} else {
			string weapon = JEDataAccess.GetString(JEGUISelectWeaponSlot.selectedWeaponSlotString+weaponSlot);
			if (!string.IsNullOrEmpty(weapon))
			{
				try {
					autoBoundWeapon = itemToMove = ((GlobalStatistics.JEWeapon.Weapons)Enum.Parse(typeof(GlobalStatistics.JEWeapon.Weapons),weapon));
					findContainerAndPlace = true;
				}
				catch(Exception ex)
				{
					Debug.LogError(ex.ToString());
				}		
			}
		}
		// With nothing chosen, slot 0 falls back to Hunter.
		if (weaponSlot == 0 && itemToMove == GlobalStatistics.JEWeapon.Weapons.None) {
			autoBoundWeapon = itemToMove = GlobalStatistics.JEWeapon.Weapons.Hunter;
			findContainerAndPlace = true;
		}
	}

	public static GlobalStatistics.JEWeapon.Weapons ReadWeaponOnSlotFromDisc(int slotnbr) {
		string weapon = JEDataAccess.GetString(JEGUISelectWeaponSlot.selectedWeaponSlotString+slotnbr);
		if (!string.IsNullOrEmpty(weapon))
		{
			try {
				return ((GlobalStatistics.JEWeapon.Weapons)Enum.Parse(typeof(GlobalStatistics.JEWeapon.Weapons),weapon));
			}
			catch(Exception ex)
			{
				Debug.LogError(ex.ToString());
			}		
		}
		return GlobalStatistics.JEWeapon.Weapons.None;
	}

	public void WeaponSlotBind() {
		if (findContainerAndPlace) {
			SniperWeapon found;
			// If the weapon isn't registered yet, the flag stays set and the next Update tries
			// again.
			if (GlobalStatistics.guiBinderWeapons.TryGetValue(itemToMove,out found)) {
				findContainerAndPlace = false;
				autoBoundWeaponObject = found.weaponBinder;
				autoBoundWeaponObject.transform.parent = gameObject.transform;
				autoBoundWeaponObject.transform.localPosition = Vector3.zero;
				autoBoundWeaponObject.transform.localScale = Vector3.one;
				autoBoundWeaponObject.gameObject.SetActive(true);
				// Disabling stops Update, so the binding happens at most once per enable.
				enabled = false;
			}
		}
	}

	void Update () {
		WeaponSlotBind();
	}
}
