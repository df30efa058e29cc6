// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): InterstitialAd; a non-empty ad unit id fills, an empty one gets "No fill".
#pragma warning disable CS0067 // leaving the app never happens without a player
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		bool destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Fill.Load(adUnitId, delegate { return destroyed; }, delegate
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
			return loaded && !destroyed;
		}

		public void Show()
		{
			if (!IsLoaded())
			{
				return;
			}
			loaded = false;
			Debug.Log("AdMob: interstitial shown");
			// Opening and closed are raised back to back on the next step here; in the real SDK,
			// closed waits until the user dismisses the ad.
			SdkCallbacks.Post(delegate
			{
				if (OnAdOpening != null)
				{
					OnAdOpening(this, EventArgs.Empty);
				}
				if (OnAdClosed != null)
				{
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}
}
