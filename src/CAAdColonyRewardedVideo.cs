/*
 * Wraps an AdColony zone used for rewarded video as an AdNetwork, with the same event-driven flow
 * as the interstitial wrapper but reporting under ADCOLONYREWARDEDVIDEO and REWARDED. initialize
 * subscribes to the static AdColony events, including reward grants, and configures the SDK with
 * GDPR consent and this zone, enabling pre and post popups. Configuration completion only marks
 * the instance initialized; loading starts when requestAd is called. A loaded ad is held in Ad
 * until showAd plays it or it expires, and a successful reward grant for this zone is reported as
 * video completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


class CAAdColonyRewardedVideo : AdNetwork
{
	/// <summary>
	/// Holds the ad from the latest load callback for this zone; null after showing or expiry.
	/// </summary>
	AdColony.InterstitialAd Ad;

	AdColony.AppOptions appOptions;
	AdColony.AdOptions adOptions;

	public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		AdColony.Ads.OnConfigurationCompleted += HandleOnConfigurationCompleted;
		AdColony.Ads.OnRequestInterstitial += HandleOnRequestInterstitial;
		AdColony.Ads.OnRequestInterstitialFailedWithZone += HandleOnRequestInterstitialFailedWithZone;
		AdColony.Ads.OnOpened += HandleOnOpened;
		AdColony.Ads.OnClosed += HandleOnClosed;
		AdColony.Ads.OnExpiring += HandleOnExpiring;
		AdColony.Ads.OnClicked += HandleOnClicked;
		// Reward events reach ConsoliAds through this handler; without it completion is never
		// reported.
		AdColony.Ads.OnRewardGranted  += HandleOnRewardGranted;

		appOptions = new AdColony.AppOptions ();
		// GDPR is always flagged as required; consent only switches the consent string between "1"
		// and "0".
		appOptions.GdprRequired = true;
		if (userConsent) {
			CALogManager.Instance.Log ("CAAdColony: setting GdprRequired = true and userConsent 1");
			appOptions.GdprConsentString = "1";
		} else {
			CALogManager.Instance.Log ("CAAdColony: setting SubjectToGDPR = true and userConsent 0 ");
			appOptions.GdprConsentString = "0";
		}

		appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;

		string[] zoneIDs = { adIDs ["adUnitID" ]};
		AdColony.Ads.Configure (adIDs ["appID"],
			appOptions,
			zoneIDs);

		adOptions = new AdColony.AdOptions ();
		// Unlike the interstitial wrapper, the popups before and after the video are turned on.
		adOptions.ShowPrePopup = true;
		adOptions.ShowPostPopup = true;

		yield return "success";
	}

	public override void requestAd(int sceneID )
	{
		CALogManager.Instance.Log ("CAAdColony: requestAd called");
		AdColony.Ads.RequestInterstitialAd (adIDs ["adUnitID"], adOptions);
	}

	public override bool showAd(int sceneID)
	{
		if (Ad != null && isAdLoaded) {
			AdColony.Ads.ShowAd (Ad);
			// Cleared right after ShowAd so the same ad object cannot be played twice.
			Ad = null;
			return true;
		}
		return false;
	}

	public override bool isAdAvailable(int sceneID)
	{
		return isAdLoaded;
	}

	public override void setUserConsent (bool userConsent)
	{
	}

	public void HandleOnConfigurationCompleted (List<AdColony.Zone> zones_)
	{
		// No request is made here, unlike the interstitial wrapper, so a caller must call
		// requestAd before any ad can load.
		if (zones_ != null && zones_.Count > 0) {
			isInitialized = true;
		}
	}

	public void HandleOnRequestInterstitial (AdColony.InterstitialAd ad_)
	{
		// The static events fire for every configured zone, so this check keeps ads from the
		// interstitial zone out of Ad.
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		Ad = ad_;
		ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.ADCOLONYREWARDEDVIDEO, AdFormat.REWARDED);
	}

	public void HandleOnRequestInterstitialFailedWithZone (string zoneId)
	{
		if (zoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.ADCOLONYREWARDEDVIDEO, AdFormat.REWARDED);
	}

	public void HandleOnOpened (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.ADCOLONYREWARDEDVIDEO, AdFormat.REWARDED);
	}

	public void HandleOnClosed (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdClosed (AdNetworkName.ADCOLONYREWARDEDVIDEO, AdFormat.REWARDED);
	}

	public void HandleOnExpiring (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		// Only the reference is dropped; ConsoliAds is not told and no reload is started.
		Ad = null;
	}

	public void HandleOnClicked (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdClick (AdNetworkName.ADCOLONYREWARDEDVIDEO, AdFormat.REWARDED);
	}

	/// <summary>
	/// Reports completion for a granted reward in this zone, whatever the amount.
	/// </summary>
	public void HandleOnRewardGranted( string zoneId, bool success, string productId, int amount )
	{
		// Failed grants and grants for other zones are ignored; productId and amount play no part
		// in the report.
		if (success && zoneId == adIDs ["adUnitID"]) {
			ConsoliAds.Instance.onRewardedVideoAdCompleted (AdNetworkName.ADCOLONYREWARDEDVIDEO);
		}
	}
}
