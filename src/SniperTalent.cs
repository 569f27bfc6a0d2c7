/*
 * Applies one talent's level, read from GlobalStatistics, to game settings when the object is
 * enabled. The level picks an entry from values, and for Balance also from extraValues. Entry 0 is
 * used when the level is zero or out of range. OnEnable writes that factor onto the SniperScope
 * singleton, item carry limits, player health or static modifiers, depending on the talent.
 */
using UnityEngine;
using System.Collections.Generic;

public class SniperTalent : MonoBehaviour {
	public Globals.Talents talent;
	
	public List<float> values = new List<float>();
	public List<float> extraValues = new List<float>();
	
	/// <summary>
	/// Level 3 with four values returns values[3], while level 4, level 0 or a negative level
	/// returns values[0], so the list needs at least one entry.
	/// </summary>
	public float GetFactor() {
		int nbr = GlobalStatistics.ValueOfTalent(talent);
		if (nbr > 0 && nbr < values.Count)
			return values[nbr];
		else
			return values[0];
	}
	
	public float GetExtraFactor() {
		int nbr = GlobalStatistics.ValueOfTalent(talent);
		if (nbr > 0 && nbr < extraValues.Count)
			return extraValues[nbr];
		else {
			return extraValues[0];
		}
	}
	
	/// <summary>
	/// For the talents that use them, SniperScope.instance and SniperHealth.Current must already
	/// exist when this runs.
	/// </summary>
	void OnEnable() {
		switch (talent) {
		case Globals.Talents.FasterBullets:
			SniperScope.instance.bulletSpeedFactor = GetFactor();
			break;
		case Globals.Talents.Balance:
			SniperScope.instance.balanceModifier = GetFactor();
			SniperScope.instance.shakeAmount = GetExtraFactor();
			break;
		case Globals.Talents.Bullets:
			SniperScope.instance.WeaponRecoveryFactor = GetFactor();
			SniperScope.instance.NotifiyWeaponOfChange();
			break;
		case Globals.Talents.SwiftHands:
			SniperScope.instance.ReloadSpeedFactor = GetFactor();
			SniperScope.instance.NotifiyWeaponOfChange();
			break;
		case Globals.Talents.Damage:
			SniperScope.instance.DamageFactor = GetFactor();
			SniperScope.instance.NotifiyWeaponOfChange();
			break;
		case Globals.Talents.PiercingBullets:
			SniperScope.instance.PiercingAbility = GetFactor();
			break;
		case Globals.Talents.Grip:
			SniperScope.instance.recoilFactor = GetFactor();
			break;
		case Globals.Talents.Backpack:
			foreach(GlobalStatistics.JEItem item in GlobalStatistics.allItems.Values) {
				item.itemsMayCarryModifier = GetFactor();
				int nbr = GlobalStatistics.ValueOfTalent(talent);
				if (item.itemsMayCarryModifier < 1.0f)
					throw new UnityEngine.UnityException("Backpack talent has been set to a lower value than 1.0f at "+gameObject.name);
				// Ensures each level adds at least one carry slot: with mayCarry 4 and level 2, a
				// factor of 1.25 gives 5, below 6, so the factor becomes 6/4 = 1.5.
				if (item.itemsMayCarryModifier * item.mayCarry < item.mayCarry + nbr) {
					float extra = ((float)item.mayCarry + nbr)/item.mayCarry;
					item.itemsMayCarryModifier = extra;
					Debug.Log("Setting "+item.itemType.ToString() + " to nbr items " + item.itemsMayCarryModifier);
				}
				item.SetupAllValues();
			}
			break;
		case Globals.Talents.Luck:
			SniperScope.instance.criticalStrikeChance = GetFactor();
			break;
		case Globals.Talents.XPBonus:
			GlobalStatistics.XPModifier = GetFactor();
			break;
		case Globals.Talents.Coins:
			JECoinSpawn.nbrCoinsModifier = GetFactor();
			break;
		case Globals.Talents.Health:
			SniperHealth.Current.healthBase.CurrentHealth = SniperHealth.Current.healthBase.MaxHealth = GetFactor();
			SniperHealth.Current.CreateHearts();
			break;
		case Globals.Talents.PowerCharge:
			SniperScope.instance.chargeModifier = GetFactor();
			break;
		case Globals.Talents.Talented:
			JEGUISkillBinder.RecoverModifier = GetFactor();
			// Clamps the level to 0..values.Count-1, so level 7 with five values gives 4.
			JEGUISkillBinder.skillBulletExtra = Mathf.Max(0, Mathf.Min (values.Count-1,GlobalStatistics.ValueOfTalent (talent)));
			break;
		}
	}
}
