/*
 * Serializable per-scene settings that pair a placeholder name with mediation settings for each ad
 * format. The interstitial and rewarded settings hold an ordered network list, a skipFirst switch
 * and a failover network. They also hold a one-shot IsFirst flag that a read consumes.
 */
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
 
	/// <summary>
	/// Private and not marked for serialization, so Unity does not save it and each new instance
	/// starts at true.
	/// </summary>
	private bool isFirst = true;
	private int count;

	/// <summary>
	/// Reading has a side effect: the first read returns true and clears the flag, so successive
	/// reads give true, false, false.
	/// </summary>
	public bool IsFirst {
		get {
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
	/// Defaults to EMPTY when no failover network is set.
	/// </summary>
	public AdNetworkNameRewardedVideo failOver = AdNetworkNameRewardedVideo.EMPTY;

}


[System.Serializable]
public class CAInterstitialMediationDetails {

	private bool isFirst = true;

	public bool IsFirst {
		get {
			// Same as the rewarded details: only the first read returns true.
			bool a = isFirst;
			isFirst = false;
			return a;
		}
	}

	public bool skipFirst;
	public AdNetworkNameInterstitial[] networkList;

	public AdNetworkNameInterstitial failOver = AdNetworkNameInterstitial.EMPTY;

}


[System.Serializable]
public class CABannerMediationDetails {

	public bool enabled;
	public AdNetworkNameBanner adType;
	public BannerSize size;
	public BannerPosition position;

}


[System.Serializable]
public class CANativeMediationDetails {

	public bool enabled;
	public AdNetworkName adType;

}
