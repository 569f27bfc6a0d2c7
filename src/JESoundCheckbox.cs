/*
 * Toggles sound effects from a clickable checkbox, mirroring a flag in a check sprite and writing
 * NGUITools.soundVolume.
 */
using UnityEngine;

public class JESoundCheckbox : MonoBehaviour 
{
	public UISprite checkSprite;
	public float soundLevelOnEnable = 0.5f;
	
	bool lastChecked = true;	
	
	void changeStatus(bool status)
	{
		lastChecked = status;	
		
		if(checkSprite != null)
		{
			checkSprite.enabled = status;
		}
	}
	
	void Start () 
	{		
		if (NGUITools.soundVolume <= 0) 
		{
			changeStatus(false);
		}else{
			changeStatus(true);
		}
	}
	
	/// <summary>
	/// Repeats the Start check so that re-enabling the checkbox re-reads the current volume.
	/// </summary>
	void OnEnable () 
	{		
		if (NGUITools.soundVolume <= 0) 
		{
			changeStatus(false);
		}else{
			changeStatus(true);
		}
	}
	
	void OnClick()
	{
		lastChecked = ! lastChecked;
		
		changeStatus(lastChecked);
		
		if(lastChecked)
		{
			// Re-checking always restores soundLevelOnEnable, not whatever level was set before
			// muting.
			NGUITools.soundVolume = soundLevelOnEnable;
		}else{
			NGUITools.soundVolume = 0;
		}
	}
	
	void Update () 
	{
		changeStatus(lastChecked);
	}
}
