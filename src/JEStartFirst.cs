/*
 * Boot scene script: it locks rotation to landscape, starts loading scene loadnbr asynchronously
 * and decides on ads once. Ads are switched off only when the full game is unlocked and AdMob
 * debug mode is off; otherwise they are created and re-enabled each frame in Update, which also
 * copies load progress to the slider.
 */
using UnityEngine;
using Assets.Scripts.System.Security;


public class JEStartFirst : MonoBehaviour {
	public int loadnbr = 1;
	
	private bool showAds = false;
	
	private AsyncOperation aop;
	
	public UISlider loadingSlider;
	
	void Start () {
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
		
		aop = Application.LoadLevelAsync(loadnbr);
		
		aop.allowSceneActivation = true;

        if (!AdMobPlugin.debugMode && JEDataAccess.GetBool("fullGameUnlocked", false))
        {
            AdmobInterstital.allowAds = false;
            AdMobPlugin.showAds = false;
            print("Unregistering for AdMob Events - JEStartFirst");
            AdMobPluginDemoScript.DisableAd();
            showAds = false;
        }
        else {
			AdmobInterstital.allowAds = true;
			AdmobInterstital.Create();
			AdMobPluginDemoScript.CreateAd();
		showAds = true;
		}
	
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if (showAds) {
		AdMobPluginDemoScript.EnabledAd();
		}
		
		if (loadingSlider != null) {
		loadingSlider.sliderValue = aop.progress;
		}
		
	}
	
		
}
