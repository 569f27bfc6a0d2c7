// Stand-in for the AdMob plug-in's settings: whether it runs in debug mode and whether ads show.
public static class AdMobPlugin
{
	public static bool debugMode;
	public static bool showAds = true;

	static AdMobPlugin() { UnityEngine.Host.Resetting += () => { debugMode = false; showAds = true; }; }
}
