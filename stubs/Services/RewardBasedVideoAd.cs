// Stand-in for Google Mobile Ads' rewarded video (GoogleMobileAds.Api.RewardBasedVideoAd): LoadAd makes an ad
// ready; Show plays it through as on a phone (the app pauses, the viewer is rewarded, the ad closes, the app
// resumes) and uses it up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

		bool loaded;

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public static RewardBasedVideoAd Instance
		{
			get { return instance; }
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Engine.Broadcast("OnApplicationPause", true);
			if (OnAdRewarded != null)
			{
				OnAdRewarded(this, new Reward());
			}
			if (OnAdClosed != null)
			{
				OnAdClosed(this, EventArgs.Empty);
			}
			Engine.Broadcast("OnApplicationPause", false);
		}
	}
}
