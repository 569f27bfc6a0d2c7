/*
 * Switches one list of objects on and another off when clicked or triggered, each entry either at
 * once or after its own delay in seconds. OnTrigger fires every entry with no pending delay and
 * sets a flag so that Update counts the remaining delays down each frame and fires each entry once
 * its delay reaches zero.
 */
using UnityEngine;

public class EnableDisableButton : MonoBehaviour {
		
	public Object[] activate;
	public float[] delayActivate;
	public Object[] deactivate;
	public float[] delayDeactivate;
	private bool triggered=false;
	
	public void OnClick()
	{
		OnTrigger();
	}
	
	public void OnTrigger()
	{
		triggered=true;
		for (int i=0;i<activate.Length;i++)
		{
			ActivateAction(i);
		}
		for (int i=0;i<deactivate.Length;i++)
		{
			DeActivateAction(i);
		}
	}
	
	private void ActivateAction(int i)
	{
		if (activate.Length>i)
		{
			// A positive delay leaves the entry for Update; entries beyond the end of the delay
			// array have no delay.
			if ((delayActivate.Length>i)&&delayActivate[i]>0)
				return;
			
			// Only the first matching type is changed; activating a Rigidbody means making it
			// non-kinematic.
			if (activate[i] is MonoBehaviour) ((MonoBehaviour)activate[i]).enabled=true;
			else if (activate[i] is Collider) ((Collider)activate[i]).enabled=true;
			else if (activate[i] is GameObject) ((GameObject)activate[i]).SetActive(true);
			else if (activate[i] is Renderer) ((Renderer)activate[i]).enabled=true;
			else if (activate[i] is Rigidbody) ((Rigidbody)activate[i]).isKinematic=false;
			
		}		
	}
	
	private void DeActivateAction(int i)
	{
		if (deactivate.Length>i)
		{
			if ((delayDeactivate.Length>i)&&delayDeactivate[i]>0)
				return;

			if (deactivate[i] is MonoBehaviour) ((MonoBehaviour)deactivate[i]).enabled=false;
			else if (deactivate[i] is Collider) ((Collider)deactivate[i]).enabled=false;
			else if (deactivate[i] is GameObject) ((GameObject)deactivate[i]).SetActive(false);
			else if (deactivate[i] is Renderer) ((Renderer)deactivate[i]).enabled=false;
			else if (deactivate[i] is Rigidbody) ((Rigidbody)deactivate[i]).isKinematic=true;
		}
	}
	
	void Update()
	{
		if (triggered)
		{
			for (int i=0;i<delayActivate.Length;i++)
			{
				if (delayActivate[i]>0)
				{
					// Delays count down in place, so a later trigger finds them spent and fires
					// every entry at once.
					delayActivate[i]-=Time.deltaTime;
					if (delayActivate[i]<=0)
						ActivateAction(i);
				}
			}
			for (int i=0;i<delayDeactivate.Length;i++)
			{
				if (delayDeactivate[i]>0)
				{
					delayDeactivate[i]-=Time.deltaTime;
					if (delayDeactivate[i]<=0)
						DeActivateAction(i);
				}
			}
		}

	}
	
}
