/*
 * Sells an item for coins on each full click of buyButton. If GlobalStatistics.AllaMynt covers
 * cost, the cost is deducted and success fires; otherwise failed fires.
 */
using UnityEngine;

public class JEDrawMoneyOnClick : MonoBehaviour 
{
	public ButtonClicked buyButton;
	public int cost = 100;
	
	public OnTriggerInteraction success;
	public OnTriggerInteraction failed;
	
	// Use this for initialization
	void Start () 
	{
		buyButton.OnFullButtonClick += NotificationStatus;
	}
	
	void NotificationStatus(ButtonClicked sender, bool Clicked)
	{
		if(GlobalStatistics.AllaMynt >= cost)
		{
			GlobalStatistics.AllaMynt -= cost;
			success.Trigger();
		}
		else
		{
			failed.Trigger();
		}
	}
}
