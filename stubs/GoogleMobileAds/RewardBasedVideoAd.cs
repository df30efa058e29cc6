// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): RewardBasedVideoAd, one shared instance; a non-empty ad unit id fills.
#pragma warning disable CS0067 // leaving the app never happens without a player
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd _instance;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		static RewardBasedVideoAd()
		{
			SdkCallbacks.SessionEnded += delegate { _instance = null; };
		}

		public static RewardBasedVideoAd Instance
		{
			get
			{
				SdkCallbacks.Ensure();
				if (_instance == null)
				{
					_instance = new RewardBasedVideoAd();
				}
				return _instance;
			}
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Fill.Load(adUnitId, delegate { return false; }, delegate
			{
				loaded = true;
				if (OnAdLoaded != null)
				{
					OnAdLoaded(this, EventArgs.Empty);
				}
			}, delegate(AdFailedToLoadEventArgs args)
			{
				if (OnAdFailedToLoad != null)
				{
					OnAdFailedToLoad(this, args);
				}
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Opened, started, rewarded, closed: all on the next step.
		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Debug.Log("AdMob: rewarded video shown");
			SdkCallbacks.Post(delegate
			{
				if (OnAdOpening != null)
				{
					OnAdOpening(this, EventArgs.Empty);
				}
				if (OnAdStarted != null)
				{
					OnAdStarted(this, EventArgs.Empty);
				}
				// OnAdRewarded fires on every show in this stub; the real SDK raises it only when
				// the user has watched enough of the video to earn the reward.
				if (OnAdRewarded != null)
				{
					OnAdRewarded(this, new Reward());
				}
				if (OnAdClosed != null)
				{
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}
	}
}
