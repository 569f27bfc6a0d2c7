// Stand-in for the AdMob plug-in's banner script: it records what it was asked and whether a
// banner is up; no ad is shown.
public static class AdMobPluginDemoScript
{
	public static bool adCreated;
	public static bool bannerUp;
	public static int enableRequests;

	static AdMobPluginDemoScript() { UnityEngine.Host.Resetting += () => { adCreated = bannerUp = false; enableRequests = 0; }; }

	public static void CreateAd() { adCreated = bannerUp = true; }

	public static void DisableAd() { bannerUp = false; }

	public static void EnabledAd()
	{
		enableRequests++;
		if (adCreated) bannerUp = true;
	}

	public static bool CheckBannerStatus() { return bannerUp; }
}
