using Assets.Scripts.System.Security;
using UnityEngine;

/// <summary>
/// The weapons menu. A weapon card's levels are bought in turn with the game's coins, at the
/// price of each level (upgradeCosts, by level index; the first level is always owned). A bought
/// weapon is saved under "weaponBought" plus its name.
/// </summary>
public class JEWeaponMenuManager : MonoBehaviour
{
	public static JEWeaponMenuManager manager;

	public int[] upgradeCosts = { 0, 1000, 2500, 5000 };
	public OnTriggerInteraction onUpgraded;
	public OnTriggerInteraction onTooExpensive;
	public OnTriggerInteraction onInfo;

	void Awake()
	{
		manager = this;
	}

	/// <summary>The save section: which weapons are bought.</summary>
	public static int SerializeWeaponsBought(byte[] data, int startPos)
	{
		return JEDataSerialization.SerializeSaved(data, startPos, "weaponBought", typeof(GlobalStatistics.JEWeapon.Weapons));
	}

	public static int DeserializeWeaponsBought(byte[] data, int startPos)
	{
		return JEDataSerialization.DeserializeSaved(data, startPos, "weaponBought", typeof(GlobalStatistics.JEWeapon.Weapons));
	}

	public static bool WeaponBought(GlobalStatistics.JEWeapon.Weapons weapon)
	{
		return JEDataAccess.GetBool("weaponBought" + weapon.ToString(), false);
	}

	/// <summary>The index of the highest level of the card that is owned.</summary>
	static int OwnedLevel(JEWeaponFrontMenu card)
	{
		for (int i = card.weapons.Count - 1; i > 0; i--)
		{
			if (WeaponBought(card.weapons[i]))
				return i;
		}
		return 0;
	}

	/// <summary>Buys the card's next level when the coins reach its price.</summary>
	public void UpgradeClicked(JEWeaponFrontMenu card)
	{
		int next = OwnedLevel(card) + 1;
		if (next >= card.weapons.Count)
			return;
		int cost = next < upgradeCosts.Length ? upgradeCosts[next] : upgradeCosts[upgradeCosts.Length - 1];
		if (GlobalStatistics.AllaMynt < cost)
		{
			onTooExpensive.Trigger();
			return;
		}
		GlobalStatistics.AllaMynt -= cost;
		JEDataAccess.SetBool("weaponBought" + card.weapons[next].ToString(), true);
		JEDataAccess.Save();
		card.UpdateAssignedWeapon();
		card.ShowPreviewLevel(next);
		onUpgraded.Trigger();
	}

	/// <summary>Shows the information of the card's owned level.</summary>
	public void InfoClicked(JEWeaponFrontMenu card)
	{
		card.ShowInfoLevel(OwnedLevel(card));
		onInfo.Trigger();
	}
}
