/*
 * Stores three integer resources, indexed 0 to 2. Static helpers reach them through Manager, which
 * Awake sets to this instance.
 */
using UnityEngine;

public class EconomyManager : MonoBehaviour {

	public static EconomyManager Manager;
	public string[] resourceTypes = new string[] { "Motivation", "People", "Energy" };
	public int[] resourceAmount = new int[] { 100, 1, 0 };
	
	void Awake() { Manager = this; }
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Returns true only for a positive amount that does not exceed the stock. A zero or negative
	/// amount returns false.
	/// </summary>
	public static bool Afford( int type, int amount ){
		if( amount > 0 && Manager.resourceAmount[type] >= amount )
			return true;
		
		return false;
	}
	
	public static bool Add( int type, int amount ){
		if( amount > 0 ){
			Manager.resourceAmount[type] += amount;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Makes the same check as Afford before subtracting, so a failed check leaves the stock
	/// unchanged.
	/// </summary>
	public static bool Deduct( int type, int amount ){
		if( amount > 0 && Manager.resourceAmount[type] >= amount ){
			Manager.resourceAmount[type] -= amount;
			return true;
		}
		return false;
	}
}
