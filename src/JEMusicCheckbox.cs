/*
 * Toggles music on or off from a clickable checkbox, keeping a check sprite's visibility in step
 * with an internal flag and writing the chosen level into NGUITools.musicVolume.
 */
using UnityEngine;

public class JEMusicCheckbox : MonoBehaviour 
{
	public UISprite checkSprite;
	public float musicLevelOnEnable = 0.35f;
	
	bool lastChecked = true;	
	
	void changeStatus(bool status)
	{
		lastChecked = status;	
		
		if(checkSprite != null)
		{
			checkSprite.enabled = status;
		}
	}
	
	void OnClick()
	{
		lastChecked = ! lastChecked;
		
		changeStatus(lastChecked);
		
		if(lastChecked)
		{
			NGUITools.musicVolume = musicLevelOnEnable;
		}else{
			NGUITools.musicVolume = 0;
		}
		
		// Turning the shared fade object off and on again makes Unity run its OnDisable and then
		// OnEnable handlers after the volume change.
		if(JESoundClipFade.track1Fade != null)
		{
			JESoundClipFade.track1Fade.gameObject.SetActive(false);
			JESoundClipFade.track1Fade.gameObject.SetActive(true);
		}
	}
	
	void Start () 
	{		
		// Any stored volume of zero or less shows the box unchecked.
		if (NGUITools.musicVolume <= 0) 
		{
			changeStatus(false);
		}else{
			changeStatus(true);
		}
	}
	
	void Update () 
	{
		changeStatus(lastChecked);
	}
}
