using UnityEngine;

public class JEGUISelectWeapon : MonoBehaviour {

	public GlobalStatistics.JEWeapon.Weapons weaponType;

	void Awake () {
		// Keyed by the enum name; Dictionary.Add throws if two of these share a weaponType.
		JEGUISelectWeaponSlot.guiSelectWeapons.Add(weaponType.ToString(),this);
	}
}
