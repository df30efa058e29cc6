/*
 * Shows and hides an AppLovin banner as an AdNetwork. initialize sets the SDK key from the appID
 * entry, starts the SDK, routes callbacks to the named GameObject and passes consent on.
 * requestBanner shows the ad at fixed coordinates chosen by position, showBanner does nothing, and
 * hideBanner hides the ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class CAApplovinBannerAd : AdNetwork 
{
	#region AdNetwork abstract methods

	/// <summary>
	/// Yields "success" after the SDK is started and consent is set.
	/// </summary>
	public override IEnumerator initialize(string gameObjectName, string deviceID,bool userConsent)
	{
		AppLovin.SetSdkKey(adIDs["appID"]);
		AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(gameObjectName);
		setUserConsent(userConsent);
		yield return "success";
	}
	
	public override void requestBanner(BannerSize adSize, BannerPosition adPosition) 
	{
		// Top, Center and any unlisted position all use the same coordinates. adSize is not used.
		switch (adPosition)
		{
			case BannerPosition.Top:
			case BannerPosition.Center:
				AppLovin.ShowAd(-10000f,-40000f);
				break;
			case BannerPosition.Bottom:
				AppLovin.ShowAd(-10000f,-50000f);
				break;
			case BannerPosition.BottomLeft:
				AppLovin.ShowAd(-20000f,-50000f);
				break;
			case BannerPosition.TopLeft:
				AppLovin.ShowAd(-20000f,-40000f);
				break;
			case BannerPosition.TopRight:
				AppLovin.ShowAd(-30000f,-40000f);
				break;
			case BannerPosition.BottomRight:
				AppLovin.ShowAd(-30000f,-50000f);
				break;
			default:
				AppLovin.ShowAd(-10000f,-40000f);
				break;
		}
		CALogManager.Instance.Log ("initializeApplovinBanner " + adPosition);
	}
	
	public override void showBanner()
	{
	}
	
	public override void hideBanner()
	{
		// Hides whatever banner requestBanner showed.
		AppLovin.HideAd();
	}
	
	/// <summary>
	/// AppLovin takes consent as the strings "true" or "false", so the bool is converted here.
	/// </summary>
	public override void setUserConsent(bool consent)
	{
		CALogManager.Instance.Log("CAApplovinBannerAd: setting userConsent " + consent);
		if (consent)
        {
			AppLovin.SetHasUserConsent("true");
        }
        else
        {
            AppLovin.SetHasUserConsent("false");
        }
	}
	#endregion
}
