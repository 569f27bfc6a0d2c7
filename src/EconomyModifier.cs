using UnityEngine;

public class EconomyModifier : MonoBehaviour, IEconomyModifier {
	
	// Variables that is usable by all derived classes.
	// Array for type of resource they add/decrease per call
	public int[] amounts = new int[3];
	
	void IEconomyModifier.ShowModificationAt( GameObject obj )
	{
	}
	
	void IEconomyModifier.ShowModificationAtGUI()
	{
	}
}
