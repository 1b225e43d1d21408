// Stand-in for the MoPub Android plugin: nothing is drawn; banner visibility and interstitial requests and
// shows are recorded per ad unit id. An interstitial is shown only if one was requested (and is used up).
using System.Collections.Generic;

public static class MoPubAndroid
{
	public static readonly Dictionary<string, bool> bannerShown = new Dictionary<string, bool>();
	public static readonly HashSet<string> interstitialRequested = new HashSet<string>();
	public static readonly List<string> interstitialsShown = new List<string>();

	public static void ShowBanner(string adUnitId, bool shouldShow)
	{
		bannerShown[adUnitId] = shouldShow;
	}

	public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords)
	{
		interstitialRequested.Add(adUnitId);
	}

	public static void ShowInterstitialAd(string adUnitId)
	{
		if (interstitialRequested.Remove(adUnitId))
		{
			interstitialsShown.Add(adUnitId);
		}
	}
}
