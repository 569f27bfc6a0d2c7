/*
 * Fires onStart at startup and then polls reactOn every frame. On the first click it fires
 * onComplete and disables itself, which stops Update.
 */
using UnityEngine;

public class JECutSceneByButtonClick : MonoBehaviour
{
	public OnTriggerInteraction onStart;
	public OnTriggerInteraction onComplete;
	public ButtonClicked reactOn;
	
	// Use this for initialization
	void Start () 
	{
		if(reactOn == null)
		{
			throw new UnityException("Need to add a button to react on");
		}
		if(onStart != null)
			onStart.OnTrigger(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(reactOn.isClicked)
		{
			if(onComplete != null)
				onComplete.OnTrigger(false);
			this.enabled = false;
		}
	}
}
