/*
 * Shows AdMob banners through the AdNetwork interface. initialize sets up the shared CAAdmob
 * singleton with the app ID and consent. requestBanner maps the program's size and position enums
 * to AdMob values, replaces any existing BannerView, wires its events to ConsoliAds callbacks and
 * loads a request built by CAAdmob. showBanner and hideBanner act on the current view, and hiding
 * destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

class CAAdmobBannerAd : AdNetwork
{
	/// <summary>
	/// Null before the first requestBanner and after hideBanner; at most one view is kept at a
	/// time.
	/// </summary>
	BannerView bannerView;

	public override IEnumerator initialize (string gameObjectName, string deviceID, bool userConsent)
	{
		// CAAdmob calls MobileAds.Initialize only on its first initialize call, so other AdMob
		// wrappers sharing the singleton skip that step.
		CAAdmob.Instance.initialize (adIDs["appID"]);
		// Consent is stored on the singleton and read each time createAdRequest builds a request.
		CAAdmob.Instance.setUserConsent (userConsent);

		yield return "success";
	}

	/// <summary>
	/// Each call destroys a previous BannerView and creates a new one.
	/// </summary>
	public override void requestBanner(BannerSize adSize, BannerPosition adPosition)
	{
		// These defaults apply when an enum value matches no case below: top position, standard
		// banner size.
		AdPosition gadPosition = AdPosition.Top;
		AdSize gadSize = AdSize.Banner;

		switch (adPosition) {
		case BannerPosition.Top:
			gadPosition = AdPosition.Top;
			break;
		case BannerPosition.Bottom:
			gadPosition = AdPosition.Bottom;
			break;
		case BannerPosition.Center:
			gadPosition = AdPosition.Center;
			break;
		case BannerPosition.BottomLeft:
			gadPosition = AdPosition.BottomLeft;
			break;
		case BannerPosition.BottomRight:
			gadPosition = AdPosition.BottomRight;
			break;
		case BannerPosition.TopLeft:
			gadPosition = AdPosition.TopLeft;
			break;
		case BannerPosition.TopRight:
			gadPosition = AdPosition.TopRight;
			break;
		default:
			break;
		}

		switch (adSize) {
		case BannerSize.Banner:
			gadSize = AdSize.Banner;
			break;
		case BannerSize.IABBanner:
			gadSize = AdSize.IABBanner;
			break;
		case BannerSize.Leaderboard:
			gadSize = AdSize.Leaderboard;
			break;
		case BannerSize.MediumRectangle:
			gadSize = AdSize.MediumRectangle;
			break;
		case BannerSize.SmartBanner:
			gadSize = AdSize.SmartBanner;
			break;
		default:
			break;
		}

		// The old view is destroyed before being replaced, so repeated requests leave only one
		// native banner.
		if (bannerView != null) {
			bannerView.Destroy ();
		}
		bannerView = new BannerView(adIDs ["adUnitID"], gadSize, gadPosition);

		// Register for ad events.
		bannerView.OnAdLoaded += this.HandleBannerAdLoaded;
		bannerView.OnAdFailedToLoad += this.HandleBannerAdFailedToLoad;
		bannerView.OnAdLoaded += this.HandleBannerAdOpened;
		bannerView.OnAdClosed += this.HandleBannerAdClosed;
		bannerView.OnAdLeavingApplication += this.HandleBannerAdLeftApplication;

		// Load banner request.
		bannerView.LoadAd (CAAdmob.Instance.createAdRequest ());
	}

	public override void showBanner()
	{
		// Does nothing while no view exists.
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	/// <summary>
	/// Hiding destroys and drops the view, so requestBanner must be called again before showing.
	/// </summary>
	public override void hideBanner()
	{
		if (bannerView != null) {
			bannerView.Destroy ();
			bannerView = null;
		}
	}

	#region Banner callbacks
	public void HandleBannerAdLoaded(object sender, System.EventArgs args)
	{
		ConsoliAds.Instance.onAdLoadSuccess (AdNetworkName.ADMOBBANNER, AdFormat.BANNER);
	}

	public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		ConsoliAds.Instance.onAdLoadFailed (AdNetworkName.ADMOBBANNER, AdFormat.BANNER);
	}

	public void HandleBannerAdOpened(object sender, System.EventArgs args)
	{
		ConsoliAds.Instance.onAdShowSuccess (AdNetworkName.ADMOBBANNER, AdFormat.BANNER);
	}

	void HandleBannerAdClosing(object sender, System.EventArgs args)
	{
	}

	public void HandleBannerAdClosed(object sender, System.EventArgs args)
	{
		ConsoliAds.Instance.onAdClosed (AdNetworkName.ADMOBBANNER, AdFormat.BANNER);
	}

	public void HandleBannerAdLeftApplication(object sender, System.EventArgs args)
	{
		// Leaving the application is what gets reported to ConsoliAds as a banner click.
		ConsoliAds.Instance.onAdClick (AdNetworkName.ADMOBBANNER, AdFormat.BANNER);
	}
	#endregion
}
