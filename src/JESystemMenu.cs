/*
 * Drives the options menu. Start loads the current settings into the sliders and registers change
 * handlers. Each handler then writes its slider value back to the matching system: volumes, mouse
 * sensitivity, level of detail, screen resolution and gyro.
 */
using UnityEngine;
using Assets.Scripts.System.Security;

public class JESystemMenu : MonoBehaviour
{
	public UISlider musicSlider;
	public UISlider soundSlider;
	public UISlider sensitivity;
	public UISlider graphicsSetting;
	public UISlider gyroOnOff;
	
	
	public UISlider screenSize;
	
	public JESoundClipFade musicChange;
	
	public JELevelOfDetailObject.LODLevels defaultLOD = JELevelOfDetailObject.LODLevels.Medium;
	
	void Start()
	{
		// The detail level is inverted onto the slider; with 4 steps, level 1 gives (3 - 1) / 3 ≈
		// 0.667.
		graphicsSetting.value = (3f - (int)JELevelOfDetailManager.GetSetLODLevel(defaultLOD)) / ((float)graphicsSetting.numberOfSteps - 1); 		
		EventDelegate.Add(graphicsSetting.onChange, OnValueChangeGraphics);
		
		musicSlider.value = NGUITools.musicVolume;
		EventDelegate.Add(musicSlider.onChange, OnValueChangeMusic);
		
		soundSlider.value = NGUITools.soundVolume;
		EventDelegate.Add(soundSlider.onChange, OnValueChangeSound);
		
		sensitivity.value = SniperMouse.GetSensitivity();
		EventDelegate.Add(sensitivity.onChange, OnValueChangeSensitivity);
		
		if(screenSize != null)
		{
			System.Array resolutionTypes = System.Enum.GetValues(typeof(JESystemSettings.JEResolutionLevel));
			
			// One step per resolution level, so with four levels, normal (2) gives 2 / 3 ≈ 0.667.
			screenSize.numberOfSteps = resolutionTypes.Length;
			
			screenSize.value = (int)JESystemSettings.currentScreenRes / ((float)screenSize.numberOfSteps - 1);
			
			EventDelegate.Add(screenSize.onChange, OnValueChangeScreenResolution);
		}
		
		if(gyroOnOff != null)
		{
			EventDelegate.Add(gyroOnOff.onChange, OnGyroOnOff);
			
			gyroOnOff.value = JEDataAccess.GetInt("GyroSetting", 0);
			
			// Calling the handler directly applies the loaded setting to the gyro and SniperMouse
			// at startup.
			OnGyroOnOff();
		}
	}
		
	void OnGyroOnOff()
	{
		float newValue = gyroOnOff.value;
		
		// RoundToInt rounds 0.5 to the even value 0, so only values above 0.5 turn the gyro on.
		int newValueInteger = Mathf.RoundToInt(newValue);
		
		if(newValueInteger > 0){
			Input.gyro.enabled = true;
		}else{
			Input.gyro.enabled = false;	
		}
		
		JEDataAccess.SetInt("GyroSetting", newValueInteger);
		
		SniperMouse.SetGyro(newValueInteger == 0 ? false : true);
	}
	
	void OnValueChangeMusic()
	{
		float newValue = musicSlider.value;
		
		// The fade component is switched off while the volume changes and back on afterwards, so
		// its enable handling runs after the new volume is in place. Without an assigned fade, the
		// shared track1Fade is restarted instead.
		if(musicChange != null)
		{
			musicChange.gameObject.SetActive(false);
			musicChange.enabled = false;
		}
	
		NGUITools.musicVolume = newValue;

		if(musicChange != null)
		{
			musicChange.enabled = true;
			musicChange.gameObject.SetActive(true);
		}
		else if(JESoundClipFade.track1Fade != null)
		{
			JESoundClipFade.track1Fade.gameObject.SetActive(false);
			JESoundClipFade.track1Fade.gameObject.SetActive(true);
		}
	}
	
	void OnValueChangeSound()
	{
		float newValue = soundSlider.value;
		
		NGUITools.soundVolume = newValue;
	}
	
	void OnValueChangeSensitivity()
	{
		float newValue = sensitivity.value;
		
		SniperMouse.SetSensitivity(newValue);
	}
	
	void OnValueChangeScreenResolution()
	{
		float newValue = screenSize.value;
		
		// Clamping, scaling and rounding turn the slider value into an enum index; 0.7 × 3 = 2.1
		// rounds to 2, which is normal.
		JESystemSettings.currentScreenRes = (JESystemSettings.JEResolutionLevel)(Mathf.RoundToInt(Mathf.Clamp01(newValue) * (screenSize.numberOfSteps - 1)));
	}
	
	void OnValueChangeGraphics()
	{
		float newValue = graphicsSetting.value;
		
		// This reverses the mapping used in Start; 0.667 × 3 rounds to 2, and 3 - 2 gives level 1.
		JELevelOfDetailManager.SetDetailLevel((JELevelOfDetailObject.LODLevels)(3 - Mathf.RoundToInt(newValue * (graphicsSetting.numberOfSteps - 1))));
	}
}
