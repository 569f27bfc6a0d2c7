using UnityEngine;

public class JEGUISelectWeapon : MonoBehaviour {

	public GlobalStatistics.JEWeapon.Weapons weaponType;

	void Awake () {
		// Keyed by the enum name; removing first lets a reloaded scene replace the stale entry
		// instead of throwing on a duplicate key.
		JEGUISelectWeaponSlot.guiSelectWeapons.Remove(weaponType.ToString());
		JEGUISelectWeaponSlot.guiSelectWeapons.Add(weaponType.ToString(),this);
	}
}
