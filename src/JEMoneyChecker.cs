using UnityEngine;

public class JEMoneyChecker : MonoBehaviour 
{
	public int moneyNeeded = 1000;
	public GameObject objectToEnable;
	
	// Update is called once per frame
	void Update () 
	{
		// The object is re-checked every frame, so it is disabled again if the money falls below
		// moneyNeeded.
		objectToEnable.SetActive(GlobalStatistics.AllaMynt >= moneyNeeded);
	}
}
