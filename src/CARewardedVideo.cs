/*
 * Forwards rewarded-video calls for a scene ID to CAWrapper, which does the actual work.
 * initialize runs CAWrapper.init only if the wrapper reports it is not yet initialized, using the
 * "appID" entry of adIDs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CARewardedVideo : AdNetwork
{
	public CARewardedVideo ()
	{
	}

    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
        // Checking first means later initialize calls skip init, so consent reaches the wrapper
        // only through the first init; setUserConsent below is empty.
        if (!CAWrapper.checkInitialized())
        {
            CAWrapper.init(adIDs["appID"], gameObjectName,
                uniqueDeviceID,userConsent);
        }
        // Yields "success" whether init ran or was skipped.
        yield return "success";
    }

    public override bool showAd(int sceneID)
	{
		return CAWrapper.showRewardedVideo (sceneID);
	}

	public override bool isAdAvailable(int sceneID)
	{
        return CAWrapper.isRewardedVideoAvailable (sceneID);
	}

	public override void requestAd (int sceneID)
	{
		CALogManager.Instance.Log ("CARewardedVideo: requestAd called");
		CAWrapper.requestRewardedVideo(sceneID); 
	}

	public void sendStatsOnPause(string deviceID){
		CAWrapper.sendStatsOnPause(deviceID);
	}

	public override void setUserConsent (bool userConsent)
	{
	}
}
