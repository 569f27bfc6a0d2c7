/*
 * Persists which weapon sits in each numbered slot and drags the matching GUI weapon item into
 * this slot's drag-drop container. Slots and selectable weapons register in static dictionaries
 * keyed by slot number and by weapon enum name. Start reads the saved choice and flags it for
 * placement. Each Update runs PlaceVisuals to finish a pending drop, then saves whatever weapon
 * item is now a child of the slot. AssignWeaponOnSlot is the write path: it stores the enum name,
 * flags the registered slot to move the item, saves and revalidates weapon sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Assets.Scripts.System.Security;

public class JEGUISelectWeaponSlot : MonoBehaviour {

	public int weaponSlot;
	public static Dictionary<string,JEGUISelectWeapon> guiSelectWeapons = new Dictionary<string,JEGUISelectWeapon>();
	public static Dictionary<string,JEGUISelectWeaponSlot> weaponSlots = new Dictionary<string,JEGUISelectWeaponSlot>();

	public static string selectedWeaponSlotString= "selectedWeaponSlot";

	private bool findContainerAndPlace = false;
	private GlobalStatistics.JEWeapon.Weapons itemToMove = GlobalStatistics.JEWeapon.Weapons.None;

	void Awake () {
		weaponSlots.Remove(weaponSlot.ToString());
		weaponSlots.Add(weaponSlot.ToString(),this);
	}

	void Start() {
		GlobalStatistics.JEWeapon.Weapons savedWeapon = GetWeaponSlot(weaponSlot);
		if (savedWeapon != GlobalStatistics.JEWeapon.Weapons.None) {
			itemToMove = savedWeapon;
			findContainerAndPlace = true;
		}
	}

	public static GlobalStatistics.JEWeapon.Weapons GetWeaponSlot(int weaponSlot) {
		// The key is the prefix plus the slot number, so slot 2 reads "selectedWeaponSlot2"; an
		// empty or unparsable value gives None.
		string weapon = JEDataAccess.GetString(selectedWeaponSlotString+weaponSlot);
		if (!string.IsNullOrEmpty(weapon))
		{
			try {
				return (GlobalStatistics.JEWeapon.Weapons)Enum.Parse(typeof(GlobalStatistics.JEWeapon.Weapons),weapon);
			}
			catch(Exception ex)
			{
				Debug.LogError(ex.ToString());
			}		
		}
		return GlobalStatistics.JEWeapon.Weapons.None;
	}

	private bool placing = false;

	/// <summary>
	/// Runs every frame until the item sits in the container; placing prevents Drop from being
	/// repeated while the item is still on its way into the container.
	/// </summary>
	void PlaceVisuals() {
		if (findContainerAndPlace) {
			JEGUISelectWeapon found;
			if (guiSelectWeapons.TryGetValue(itemToMove.ToString(),out found)) {
				DragDropContainer ddc = gameObject.GetComponent<DragDropContainer>();
				JEDragDropItem ddi = found.gameObject.GetComponent<JEDragDropItem>();
				if (ddc.OccupiedBy != ddi && !placing) {
					// An item already in the container is sent back under its owner at local x and
					// y zero, keeping its z.
					if (ddc.OccupiedBy != null) {
						ddc.OccupiedBy.gameObject.transform.parent = ddc.OccupiedBy.owner.transform;
						float zpos = ddc.OccupiedBy.gameObject.transform.localPosition.z;
						ddc.OccupiedBy.gameObject.transform.localPosition = new Vector3(0,0,zpos);
						ddc.OccupiedBy.currentOwner = ddc.OccupiedBy.owner; //new object owner
						ddc.OccupiedBy = null;
					}
					ddi.Drop(true,ddc);
					placing = true;
				}
				else if (ddc.OccupiedBy == ddi){
					placing = false;
				}
				findContainerAndPlace = placing;
			}
		}

	}

	void Update () {
		PlaceVisuals();
		JEGUISelectWeapon sw = gameObject.GetComponentInChildren<JEGUISelectWeapon>();
		GlobalStatistics.JEWeapon.Weapons weaponToSet = GlobalStatistics.JEWeapon.Weapons.None;
		// AssignWeaponOnSlot sets this slot's itemToMove to the child's type, so a newly dropped
		// weapon is saved once rather than every frame.
		if (sw != null && sw.weaponType != itemToMove) {
			weaponToSet = sw.weaponType;
			AssignWeaponOnSlot(weaponToSet, weaponSlot);
		}
	}
	
	public static void AssignWeaponOnSlot(GlobalStatistics.JEWeapon.Weapons weapon, int weaponSlot) {
		// None clears the key with an empty string, without saving or flagging placement.
		if (weapon ==GlobalStatistics.JEWeapon.Weapons.None) {
			JEDataAccess.SetString(selectedWeaponSlotString+weaponSlot,string.Empty);
			JEWeaponSet.ValidateSets();
			return;
		}
		JEDataAccess.SetString(selectedWeaponSlotString+weaponSlot,weapon.ToString());
		JEGUISelectWeaponSlot tFound = null;
		if (weaponSlots.TryGetValue(weaponSlot.ToString(),out tFound)) {
			tFound.itemToMove = weapon;
			tFound.findContainerAndPlace = true;
		}
		JEDataAccess.Save();
		JEWeaponSet.ValidateSets();
	}
}
