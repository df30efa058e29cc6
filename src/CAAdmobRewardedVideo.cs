/*
 * Wraps AdMob's shared RewardBasedVideoAd instance as a rewarded video AdNetwork and forwards its
 * lifecycle events to ConsoliAds. initialize sets up CAAdmob, takes the singleton and subscribes
 * seven handlers; requestAd loads with CAAdmob's request and the adUnitID entry; showAd and
 * isAdAvailable both rely on IsLoaded. initialize must run first, because rewardBasedVideo is
 * assigned only there.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

class CAAdmobRewardedVideo : AdNetwork 
{
	RewardBasedVideoAd rewardBasedVideo;
	public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		// An exception here is logged and swallowed: isInitialized stays false, yet the coroutine
		// still yields "success".
		try 
		{
			CAAdmob.Instance.initialize(adIDs["appID"]);
			CAAdmob.Instance.setUserConsent(userConsent);
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
			isInitialized = true;
		}
		catch(Exception e)
		{
			CALogManager.Instance.LogError ("ADMOB Exception: " + e.Message + " " + e.StackTrace);
		}
		yield return "success";
	}
	
	public override bool showAd(int sceneID)
	{
		// Shows only an already loaded video; otherwise returns false and leaves loading to
		// requestAd.
		if(rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
			return true;
		}
		return false;
	}
	public override void requestAd(int sceneID)
	{
		CALogManager.Instance.Log("CAAdmobRewardedVideo: requestAd called");
		rewardBasedVideo.LoadAd(CAAdmob.Instance.createAdRequest(), adIDs["adUnitID"]);
	}
	
	public override bool isAdAvailable(int sceneID)
	{
		if(rewardBasedVideo.IsLoaded())
		{
			return true;
		}
		return false;
	}
	
	
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
		ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		// Failures whose message contains "Network Error" are not reported to ConsoliAds; every
		// other failure is.
		if(!args.Message.Contains("Network Error"))
		{
			ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
		}
    }
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
            ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {

    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
		ConsoliAds.Instance.onAdClosed(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    /// <summary>
    /// The reward event is reported as a completed rewarded video.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
		ConsoliAds.Instance.onRewardedVideoAdCompleted(AdNetworkName.ADMOBREWARDEDVIDEO);
    }

	/// <summary>
	/// Leaving the application is counted as a click.
	/// </summary>
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
		ConsoliAds.Instance.onAdClick(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }
	
}
