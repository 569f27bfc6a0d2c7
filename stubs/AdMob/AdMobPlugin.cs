// Stand-in for the AdMob plug-in's settings and interstitials: whether it runs in debug mode and
// whether ads show; it records the interstitial asked for and how often one was shown.
public static class AdMobPlugin
{
	public static bool debugMode;
	public static bool showAds = true;
	public static string interstitialId;
	public static int interstitialsShown;

	static AdMobPlugin() { UnityEngine.Host.Resetting += () => { debugMode = false; showAds = true; interstitialId = null; interstitialsShown = 0; }; }

	public static void CreateInterstitial(string adUnitId) { interstitialId = adUnitId; }

	public static void ShowInterstitialView()
	{
		if (interstitialId != null) interstitialsShown++;
	}
}
