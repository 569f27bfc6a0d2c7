/*
 * Assign and unassign buttons for one weapon in one slot, grouped with the other assigners of that
 * slot so only one shows as assigned. Instances register per slot number in a static dictionary.
 * Assigning saves through JEGUISelectWeaponSlot and triggers unassignment on every other group
 * member. Update also watches the saved value so changes made elsewhere refresh the display.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.System.Security;

public class JEWeaponAssign : MonoBehaviour {
	
	public int slotNbr;
	public GlobalStatistics.JEWeapon.Weapons weapon;
	public ButtonClicked assignButton;
	public OnTriggerInteraction onAssignment;
	public ButtonClicked unassignButton;
	public OnTriggerInteraction onUnAssignment;
	public static Dictionary<string,List<JEWeaponAssign>> weaponAssigners = new Dictionary<string, List<JEWeaponAssign>>();
	private List<JEWeaponAssign> localAssignRef;

	private bool triggered = false;

	void Awake () {
		Initialize();
	}

	private void Initialize() {
		// The guard keeps a single registration when AssignNotificationStatus calls this again
		// after Awake.
		if (localAssignRef != null) return;
		List<JEWeaponAssign> tFound = null;
		if (!weaponAssigners.TryGetValue(slotNbr.ToString(),out tFound)) {
			tFound = new List<JEWeaponAssign>();
			weaponAssigners.Add(slotNbr.ToString(),tFound);
		}
		tFound.Add(this);
		localAssignRef = tFound;
	}

	void OnDestroy() {
		localAssignRef.Remove(this);
	}

	void Start() {
		assignButton.OnFullButtonClick += AssignNotificationStatus;
		unassignButton.OnFullButtonClick += UnAssignNotificationStatus;

		if (JEGUISelectWeaponSlot.GetWeaponSlot(slotNbr) == weapon) {
			AssignNotificationStatus(null,true);
		}
	}

	public void UnAssignNotificationStatus(ButtonClicked sender, bool Clicked) {
		JEGUISelectWeaponSlot.AssignWeaponOnSlot(GlobalStatistics.JEWeapon.Weapons.None,slotNbr);
		onUnAssignment.Trigger();
	}

	public void AssignNotificationStatus(ButtonClicked sender, bool Clicked) {
		Initialize();
		JEGUISelectWeaponSlot.AssignWeaponOnSlot(weapon,slotNbr);
		onAssignment.Trigger();
		foreach (JEWeaponAssign assignr in localAssignRef) {
			if (assignr != this)
				assignr.onUnAssignment.Trigger();
		}
	}

	void Update () {
		// triggered makes the assigned effects fire once per change of the saved value, not every
		// frame; it resets when the slot holds another weapon.
		if (!triggered && JEGUISelectWeaponSlot.GetWeaponSlot(slotNbr) == weapon) {
			onAssignment.Trigger();
			foreach (JEWeaponAssign assignr in localAssignRef) {
				if (assignr != this)
					assignr.onUnAssignment.Trigger();
			}
			triggered = true;
		}
		else if (JEGUISelectWeaponSlot.GetWeaponSlot(slotNbr) != weapon) {
			triggered = false;	
		}
	}
}
