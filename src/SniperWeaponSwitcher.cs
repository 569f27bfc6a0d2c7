using System.Collections.Generic;

/// <summary>
/// The HUD weapon slots by number, and the switch of the active weapon: the weapon switched to
/// becomes the scope's weapon, its binder and triggers are told it is active, and the one before
/// that it is not.
/// </summary>
public static class SniperWeaponSwitcher
{
	public static Dictionary<int, JEHUDWeaponSlot> weaponSlotsUsed = new Dictionary<int, JEHUDWeaponSlot>();

	public static void SwitchTo(SniperWeapon weapon)
	{
		SniperWeapon current = SniperScope.instance.activeWeapon;
		if (current == weapon)
			return;
		if (current != null)
			current.SetActive(false);
		SniperScope.instance.activeWeapon = weapon;
		weapon.SetActive(true);
	}
}
