using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A set of weapon slots that a loadout needs filled: onValid fires when every slot holds a
/// weapon, onInvalid when one is empty. Each set registers itself in sets; ValidateSets checks
/// them all.
/// </summary>
public class JEWeaponSet : MonoBehaviour
{
	public static List<JEWeaponSet> sets = new List<JEWeaponSet>();

	public int[] slots = { 0, 1 };
	public OnTriggerInteraction onValid;
	public OnTriggerInteraction onInvalid;

	void Awake()
	{
		sets.Add(this);
	}

	void Start()
	{
		Validate();
	}

	void Validate()
	{
		foreach (int slot in slots)
		{
			if (JEGUISelectWeaponSlot.GetWeaponSlot(slot) == GlobalStatistics.JEWeapon.Weapons.None)
			{
				onInvalid.Trigger();
				return;
			}
		}
		onValid.Trigger();
	}

	public static void ValidateSets()
	{
		sets.RemoveAll(set => set == null);
		foreach (JEWeaponSet set in sets)
			set.Validate();
	}
}
