/*
 * Last-awakened instance, exposed statically; HUD slots take its per-slot weapons instead of saved
 * choices.
 */
using UnityEngine;
using Assets.Scripts.System.Security;

public class JEDebugSelectedWeapons : MonoBehaviour {

	public static JEDebugSelectedWeapons debugWeapons = null;
	public GlobalStatistics.JEWeapon.Weapons[] weapons = new GlobalStatistics.JEWeapon.Weapons[3];
	void Awake()
	{
		debugWeapons = this;
	}
}
