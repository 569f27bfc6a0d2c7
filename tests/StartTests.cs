/*
 * Checks the first scene. Two levels are registered and a JEStartFirst with a loading slider runs.
 * Then come screen orientation, slider progress, the level load, and the ad flags that depend on
 * the full-game unlock and debug mode.
 */
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	JEStartFirst StartFirstScene()
	{
		Host.AddLevel("First");
		Host.AddLevel("Menu");
		JEStartFirst start = Create<JEStartFirst>();
		start.loadingSlider = Create<UISlider>("Slider", start.transform);
		return start;
	}

	[Fact]
	public void StartLocksLandscapeLoadsTheLevelWithTheSliderAndRunsAds()
	{
		JEStartFirst start = StartFirstScene();
		UISlider slider = start.loadingSlider;
		var seen = new System.Collections.Generic.List<float>();
		// The slider climbs 0.3 per frame (0, 0.3, 0.6, 0.9). By the fourth frame level 1, Menu,
		// is loaded and the start object is destroyed, which Unity's equality reports as null. One
		// ad enable request is counted per frame.
		for (int frame = 0; frame < 4; frame++)
		{
			Host.Step();
			seen.Add(slider.value);
		}
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
		Assert.True(Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight);
		Assert.Equal(new[] { 0f, 0.3f, 0.6f, 0.9f }, seen);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(start == null);
		Assert.True(AdmobInterstital.allowAds && AdmobInterstital.created);
		Assert.True(AdMobPluginDemoScript.adCreated && AdMobPluginDemoScript.CheckBannerStatus());
		Assert.Equal(4, AdMobPluginDemoScript.enableRequests);
	}

	/// <summary>
	/// When the full game is unlocked, ads stay off unless debug mode is on. With ads on, two
	/// frames give two enable requests.
	/// </summary>
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void AdsStayOffOnlyWhenTheFullGameIsUnlockedOutsideDebugMode(bool debugMode, bool adsExpected)
	{
		PlayerPrefs.SetInt("fullGameUnlocked", 1);
		AdMobPlugin.debugMode = debugMode;
		StartFirstScene();
		Host.Steps(2);
		Assert.Equal(adsExpected, AdMobPlugin.showAds);
		Assert.Equal(adsExpected, AdmobInterstital.allowAds && AdmobInterstital.created);
		Assert.Equal(adsExpected, AdMobPluginDemoScript.adCreated);
		Assert.Equal(adsExpected ? 2 : 0, AdMobPluginDemoScript.enableRequests);
	}
}
