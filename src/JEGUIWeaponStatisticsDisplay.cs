using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the statistics of one weapon (damage, reload and the like, each from 0 to 1) on its bars.
/// </summary>
public class JEGUIWeaponStatisticsDisplay : MonoBehaviour
{
	[System.Serializable]
	public class WeaponStatistics
	{
		public GlobalStatistics.JEWeapon.Weapons weapon;
		public float[] values = new float[0];
	}

	public GlobalStatistics.JEWeapon.Weapons weaponType;
	public List<WeaponStatistics> statistics = new List<WeaponStatistics>();
	public UISlider[] bars = new UISlider[0];

	public void RunStatistics()
	{
		WeaponStatistics shown = statistics.Find(s => s.weapon == weaponType);
		if (shown == null)
			return;
		for (int i = 0; i < bars.Length && i < shown.values.Length; i++)
			bars[i].value = shown.values[i];
	}
}
