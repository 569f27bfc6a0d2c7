/*
 * Menu card for one weapon line: it shows the highest bought tier, assigns that tier to the card's
 * slot, and toggles preview and info models by level. Info and upgrade clicks are forwarded to
 * JEWeaponMenuManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class JEWeaponFrontMenu : MonoBehaviour {


	public JEWeaponAssign autoAssignment;
	public JEGUIWeaponStatisticsDisplay autoWeaponsDisplay;
	public GameObject locked;
	public ButtonClicked infoButton;
	public ButtonClicked upgradeButton;
	public UILabel upgradeLabel;
	public UILabel levelLabel;
	public UILabel costLabel;
	public List<GlobalStatistics.JEWeapon.Weapons> weapons = new List<GlobalStatistics.JEWeapon.Weapons>();
	public List<GameObject> preview = new List<GameObject>();
	public List<GameObject> infoModels = new List<GameObject>();

	void Awake() {
		autoAssignment = GetComponent<JEWeaponAssign>();
		autoWeaponsDisplay = GetComponent<JEGUIWeaponStatisticsDisplay>();
	}

	void Start() {
		infoButton.OnFullButtonClick += InfoClicked;
		upgradeButton.OnFullButtonClick += UpgradeClicked;
		UpdateAssignedWeapon();
	}

	public void UpgradeClicked(ButtonClicked sender, bool Clicked) {
		JEWeaponMenuManager.manager.UpgradeClicked(this);
	}

	public void UpdateAssignedWeapon() {
		bool isAssigned = false;
		// isAssigned is true if the slot holds any tier in weapons, so the reassignment below
		// moves the slot to the highest bought tier.
		for(int i = weapons.Count-1; i >= 0; --i) {
			if (JEGUISelectWeaponSlot.GetWeaponSlot(autoAssignment.slotNbr) == weapons[i]) {
				isAssigned = true;
			}
		}
		for(int i = weapons.Count-1; i >= 0; --i) {
			// Scans from the last entry down; index 0 is taken even if unbought. For example, with
			// [A,B,C] and only B bought, C fails and B is chosen.
			if (JEWeaponMenuManager.WeaponBought(weapons[i]) || i == 0) {
				autoAssignment.weapon = weapons[i];
				if (isAssigned) {
					autoAssignment.AssignNotificationStatus(null,true);
				}
				autoWeaponsDisplay.weaponType = weapons[i];
				autoWeaponsDisplay.RunStatistics();
				break;
			}
		}
	}

	public void InfoClicked(ButtonClicked sender, bool Clicked) {
		JEWeaponMenuManager.manager.InfoClicked(this);
	}

	/// <summary>
	/// Only the object at index lvl is active; an out-of-range lvl hides all.
	/// </summary>
	public void ShowPreviewLevel(int lvl) {
		for(int i = 0; i < preview.Count; ++i) {
			if (i == lvl) {
				preview[i].SetActive(true);
			}
			else {
				preview[i].SetActive(false);
			}
		}
	}

	public void ShowInfoLevel(int lvl) {
		for(int i = 0; i < infoModels.Count; ++i) {
			if (i == lvl) {
				infoModels[i].SetActive(true);
			}
			else {
				infoModels[i].SetActive(false);
			}
		}
	}

}
