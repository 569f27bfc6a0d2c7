// Stand-in for the AdMob plug-in's interstitial script: it records whether ads are allowed and
// whether an interstitial was created; no ad is shown.
public static class AdmobInterstital
{
	public static bool allowAds;
	public static bool created;

	static AdmobInterstital() { UnityEngine.Host.Resetting += () => { allowAds = created = false; }; }

	public static void Create()
	{
		if (allowAds) created = true;
	}
}
