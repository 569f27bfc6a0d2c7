using System;
using UnityEngine;

// Plays the engine's part for the first scene: it builds the scene's object with JEStartFirst and
// its loading slider, runs frames until level 1 has loaded, and prints what happened.
public static class Program
{
	public static void Main()
	{
		Host.AddLevel("First");
		Host.AddLevel("Menu");
		var scene = new GameObject("StartFirst");
		JEStartFirst start = scene.AddComponent<JEStartFirst>();
		start.loadnbr = 1;
		start.loadingSlider = new GameObject("LoadingSlider").AddComponent<UISlider>();
		start.loadingSlider.transform.SetParent(scene.transform);

		for (int frame = 1; Application.loadedLevel != start.loadnbr && frame <= 100; frame++)
		{
			UISlider slider = start.loadingSlider;
			Host.Step();
			if (!ReferenceEquals(slider, null)) Console.WriteLine("frame " + frame + ": loading slider " + slider.value.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
		}
		Console.WriteLine("level loaded: " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
		Console.WriteLine("autorotate: portrait " + Screen.autorotateToPortrait + ", upside down " + Screen.autorotateToPortraitUpsideDown
			+ ", landscape left " + Screen.autorotateToLandscapeLeft + ", landscape right " + Screen.autorotateToLandscapeRight);
		Console.WriteLine("ads created: " + AdMobPluginDemoScript.adCreated + ", interstitial created: " + AdmobInterstital.created
			+ ", banner enabled: " + AdMobPluginDemoScript.CheckBannerStatus());
	}
}
