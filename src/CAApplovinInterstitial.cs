/*
 * Runs AppLovin interstitials as an AdNetwork. initialize sets up the SDK and at once preloads an
 * interstitial through requestAd(1), and showAd and isAdAvailable both check
 * HasPreloadedInterstitial with a null placement string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
class CAApplovinInterstitial : AdNetwork 
{
	#region AdNetwork abstract methods

	public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID,bool userConsent)
	{
		AppLovin.SetSdkKey(adIDs["appID"]);
		AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(gameObjectName);
		setUserConsent(userConsent);
		// Preloading during initialize lets an interstitial be ready before the first request;
		// requestAd ignores the scene id passed.
		requestAd(1);
		isInitialized = true;
		yield return "success";
	}
	
	public override bool showAd(int sceneID)
	{
		// Shows only when an interstitial is already preloaded, otherwise returns false.
		if (AppLovin.HasPreloadedInterstitial((String)null))
		{
			AppLovin.ShowInterstitial();
			return true;
		}
		return false;
	}

	public override void requestAd(int sceneID)
	{
		CALogManager.Instance.Log("CAApplovinInterstitial: requestAd called");
		AppLovin.PreloadInterstitial((String)null);
	}
	
	public override bool isAdAvailable(int sceneID)
	{
		return AppLovin.HasPreloadedInterstitial((String)null);
	}

	/// <summary>
	/// Converts the bool into the "true" or "false" string AppLovin takes.
	/// </summary>
	public override void setUserConsent(bool userConsent)
	{
		CALogManager.Instance.Log("CAApplovinInterstitial: setting userConsent " + userConsent);
		if (userConsent)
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
