using System;

using UnityEngine;

using SimpleJSON;

[System.Serializable]
public class CAScene {

    public PlaceholderName placeholderName;


    public CAInterstitialMediationDetails interstitialAndVideoDetails;
    public CARewardedVideoMediationDetails rewardedVideoDetails;
    public CANativeMediationDetails nativeDetails;
    public CABannerMediationDetails bannerDetails;

}


[System.Serializable]
public class CARewardedVideoMediationDetails {
 
	private bool isFirst = true;
	private int count;

	public bool IsFirst {
		get {
			// Reading this clears the flag, so only the first read ever returns true and every
			// later read returns false.
			bool a = isFirst;
			isFirst = false;
			return a;
		}
	}

	public int Count {
		get {
			return count;
		}
		set {
			count = value;
		}
	}

	public bool skipFirst;
	public AdNetworkNameRewardedVideo[] networkList;  

	/// <summary>
	/// Defaults to EMPTY, meaning no fail-over network unless one is configured.
	/// </summary>
	public AdNetworkNameRewardedVideo failOver = AdNetworkNameRewardedVideo.EMPTY;

}
