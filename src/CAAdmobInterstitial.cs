using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Google Mobile Ads interstitial wrapper.
/// </summary>
class CAAdmobInterstitial : AdNetwork
{
	InterstitialAd interstitial; 

	public override IEnumerator initialize (string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		CALogManager.Instance.Log(this.GetType().Name + ": initialize --- START ");
		try
		{
			CAAdmob.Instance.initialize (adIDs["appID"]);
			CAAdmob.Instance.setUserConsent (userConsent);
			// Marked initialized before the first load is known to succeed; any exception is
			// logged and the coroutine still yields success.
			isInitialized = true;
			requestAd(0);

		}catch(System.Exception e) {
			CALogManager.Instance.LogError ("Admob Exception: " + e.Message + " " + e.StackTrace);
		}
		CALogManager.Instance.Log(this.GetType().Name + ": initialize --- END ");
		yield return "success";
	}

	public override bool showAd(int sceneID)
	{
		CALogManager.Instance.Log(this.GetType().Name + ": showAd --- START ");
		// Throws if requestAd never ran, since interstitial would be null; false while no ad is
		// loaded.
		if (!interstitial.IsLoaded ()) {
			return false;
		}
		interstitial.Show();
		CALogManager.Instance.Log(this.GetType().Name + ": showAd --- END ");
		return true;
	}

	public override void requestAd(int sceneID)
	{
		CALogManager.Instance.Log(this.GetType().Name + ": loadInterstitial --- START ");

		// The previous ad is destroyed before replacing it so only one InterstitialAd is held.
		if (interstitial != null) {
			interstitial.Destroy ();
		}

		interstitial = new InterstitialAd(adIDs["adUnitID"]);

		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		interstitial.OnAdOpening += HandleInterstitialOpened;
		// Called when the ad is closed.
		interstitial.OnAdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		interstitial.LoadAd(CAAdmob.Instance.createAdRequest());
		CALogManager.Instance.Log(this.GetType().Name + ": loadInterstitial --- END ");
	}

	public override bool isAdAvailable(int sceneID)
	{
		// Also requires requestAd to have run first.
		if (interstitial.IsLoaded ()) {
			
			return true;
		}
		return false;
	}

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Failures whose message contains "Network Error" are not reported, so ConsoliAds gets no
		// failure callback for them.
		if (!args.Message.Contains ("Network Error")) {
			ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
		}
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		ConsoliAds.Instance.onAdClosed (AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		ConsoliAds.Instance.onAdClick (AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	#endregion
}
