/*
 * Wraps AdColony's interstitial zone as an AdNetwork. initialize subscribes handlers to static
 * AdColony events, configures the SDK with GDPR options and the single zone from adIDs, and builds
 * ad options with both popups off. When configuration completes with at least one zone, the
 * instance marks itself initialized and requests an ad. The request handler stores the loaded ad
 * in Ad and reports the load to ConsoliAds. showAd plays the stored ad and clears Ad, and expiry
 * also clears it, so each stored ad is shown at most once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


class CAAdColony : AdNetwork
{
	/// <summary>
	/// Filled only by a load callback for this zone and cleared after showing or expiry; showAd
	/// refuses to play while it is null.
	/// </summary>
	AdColony.InterstitialAd Ad;

	AdColony.AppOptions appOptions;
	AdColony.AdOptions adOptions;

	/// <summary>
	/// Handlers are added to static AdColony events, so calling this twice registers each handler
	/// twice; the rewarded wrapper subscribes to the same events, so each handler skips other zones.
	/// </summary>
	public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		AdColony.Ads.OnConfigurationCompleted += HandleOnConfigurationCompleted;
		AdColony.Ads.OnRequestInterstitial += HandleOnRequestInterstitial;
		AdColony.Ads.OnRequestInterstitialFailedWithZone += HandleOnRequestInterstitialFailedWithZone;
		AdColony.Ads.OnOpened += HandleOnOpened;
		AdColony.Ads.OnClosed += HandleOnClosed;
		AdColony.Ads.OnExpiring += HandleOnExpiring;
		AdColony.Ads.OnClicked += HandleOnClicked;

		appOptions = new AdColony.AppOptions ();
		// GDPR is always marked required here; only the consent string varies, "1" with consent
		// and "0" without.
		appOptions.GdprRequired = true;
		if (userConsent) {
			CALogManager.Instance.Log ("CAAdColony: setting GdprRequired = true and userConsent 1");
			appOptions.GdprConsentString = "1";
		} else {
			CALogManager.Instance.Log ("CAAdColony: setting SubjectToGDPR = true and userConsent 0 ");
			appOptions.GdprConsentString = "0";
		}

		appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;

		// Only this one zone is configured, and every handler below compares incoming zone IDs
		// against the same adIDs entry.
		string[] zoneIDs = { adIDs ["adUnitID" ]};
		AdColony.Ads.Configure (adIDs ["appID"],
			appOptions,
			zoneIDs);

		adOptions = new AdColony.AdOptions ();
		adOptions.ShowPrePopup = false;
		adOptions.ShowPostPopup = false;

		yield return "success";
	}

	public override void requestAd(int sceneID)
	{
		CALogManager.Instance.Log ("CAAdColony: requestAd called");
		AdColony.Ads.RequestInterstitialAd (adIDs ["adUnitID"], adOptions);
	}

	public override bool showAd(int sceneID)
	{
		if (Ad != null && isAdLoaded) {
			AdColony.Ads.ShowAd (Ad);
			// Clearing right after ShowAd makes a second showAd return false until a new load
			// callback fills Ad again.
			Ad = null;
			return true;
		}
		return false;
	}

	public override bool isAdAvailable(int sceneID)
	{
		// Reads only isAdLoaded, while showAd also needs Ad to be non-null, so the two checks are
		// not the same.
		return isAdLoaded;
	}

	public override void setUserConsent (bool userConsent)
	{
	}

	public void HandleOnConfigurationCompleted (List<AdColony.Zone> zones_)
	{
		// A null or empty zone list leaves isInitialized false and requests nothing.
		if (zones_ != null && zones_.Count > 0) {
			isInitialized = true;
			// The first load starts as soon as configuration succeeds; requestAd ignores its
			// sceneID argument.
			requestAd (1);
		}
	}

	public void HandleOnRequestInterstitial (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		Ad = ad_;
		ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.ADCOLONY, AdFormat.INTERSTITIAL);
	}

	public void HandleOnRequestInterstitialFailedWithZone (string zoneId)
	{
		if (zoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.ADCOLONY, AdFormat.INTERSTITIAL);
	}

	public void HandleOnOpened (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.ADCOLONY, AdFormat.INTERSTITIAL);
	}

	public void HandleOnClosed (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdClosed (AdNetworkName.ADCOLONY, AdFormat.INTERSTITIAL);
	}

	public void HandleOnExpiring (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		// Expiry only drops the reference; nothing is reported to ConsoliAds and no new request is
		// made here.
		Ad = null;
	}

	public void HandleOnClicked (AdColony.InterstitialAd ad_)
	{
		if (ad_.ZoneId != adIDs ["adUnitID"]) {
			return;
		}
		ConsoliAds.Instance.onAdClick (AdNetworkName.ADCOLONY, AdFormat.INTERSTITIAL);
	}
}
