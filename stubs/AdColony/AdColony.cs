// Stand-in for the AdColony SDK (namespace AdColony): configure zones, request and show interstitials, static events on the next step.
#pragma warning disable CS0067, CS0414 // ads never expire and are never clicked here
using System;
using System.Collections.Generic;

namespace AdColony
{
	public enum AdOrientationType
	{
		AdColonyOrientationAll
	}

	public class AppOptions
	{
		public bool GdprRequired;
		public string GdprConsentString;
		public AdOrientationType AdOrientation = AdOrientationType.AdColonyOrientationAll;
	}

	public class AdOptions
	{
		public bool ShowPrePopup;
		public bool ShowPostPopup;
	}

	public class Zone
	{
	}

	public class InterstitialAd
	{
		public string ZoneId;
		internal AdOptions options;
		internal bool shown;
	}

	public static class Ads
	{
		public static event Action<List<Zone>> OnConfigurationCompleted;
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action<string> OnRequestInterstitialFailedWithZone;
		public static event Action<InterstitialAd> OnOpened;
		public static event Action<InterstitialAd> OnClosed;
		public static event Action<InterstitialAd> OnExpiring;
		public static event Action<InterstitialAd> OnClicked;
		public static event Action<string, bool, string, int> OnRewardGranted;

		/// <summary>
		/// Clearing every subscriber at session end belongs to this stub; the AdColony SDK keeps
		/// its event handlers until they are removed.
		/// </summary>
		static Ads()
		{
			SdkCallbacks.SessionEnded += delegate
			{
				OnConfigurationCompleted = null;
				OnRequestInterstitial = null;
				OnRequestInterstitialFailedWithZone = null;
				OnOpened = null;
				OnClosed = null;
				OnExpiring = null;
				OnClicked = null;
				OnRewardGranted = null;
			};
		}

		// One zone per non-empty zone id; none at all when the app id is empty.
		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
		{
			List<Zone> zones = new List<Zone>();
			if (!string.IsNullOrEmpty(appId) && zoneIds != null)
			{
				foreach (string zoneId in zoneIds)
				{
					if (!string.IsNullOrEmpty(zoneId))
					{
						zones.Add(new Zone());
					}
				}
			}
			SdkCallbacks.Post(delegate
			{
				if (OnConfigurationCompleted != null)
				{
					OnConfigurationCompleted(zones);
				}
			});
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			SdkCallbacks.Post(delegate
			{
				if (string.IsNullOrEmpty(zoneId))
				{
					if (OnRequestInterstitialFailedWithZone != null)
					{
						OnRequestInterstitialFailedWithZone(zoneId);
					}
					return;
				}
				InterstitialAd ad = new InterstitialAd();
				ad.ZoneId = zoneId;
				ad.options = adOptions;
				if (OnRequestInterstitial != null)
				{
					OnRequestInterstitial(ad);
				}
			});
		}

		// Opened, then the reward when the ad was requested with a pre or post popup (the rewarded
		// options), then closed. An ad plays once.
		public static void ShowAd(InterstitialAd ad)
		{
			if (ad == null || ad.shown)
			{
				return;
			}
			ad.shown = true;
			UnityEngine.Debug.Log("AdColony: ad shown for zone " + ad.ZoneId);
			SdkCallbacks.Post(delegate
			{
				if (OnOpened != null)
				{
					OnOpened(ad);
				}
				// Here the reward follows the popup options, whereas in the AdColony SDK a reward
				// is granted because the zone is set up as rewarded.
				bool rewarded = ad.options != null && (ad.options.ShowPrePopup || ad.options.ShowPostPopup);
				if (rewarded && OnRewardGranted != null)
				{
					OnRewardGranted(ad.ZoneId, true, string.Empty, 1);
				}
				if (OnClosed != null)
				{
					OnClosed(ad);
				}
			});
		}
	}
}
