/*
 * A MonoBehaviour singleton that sends the game's show and load calls either to the real-time
 * bidding path or to the priority mediation path, depending on isRTB. Awake must run before any ad
 * call, because it registers the instance and creates and initializes mediationManager. The reward
 * event is static, so listeners subscribe without holding a reference to this object.
 */
using UnityEngine;

public enum Platform
{
    Google,
    Amazon
}

/// <summary>
/// The game's entry point to ad mediation: kept across scenes, builds the mediation manager from
/// its inspector fields and passes the network wrappers' callbacks on to it.
/// </summary>
public class ConsoliAds : MonoBehaviour
{
    public CAScene[] scenesList;
    public bool hideAds;
    public bool ChildDirected;
    public bool userConsent = true;
    public bool isRTB;
    public bool showLog;
    public string bundleIdentifier = string.Empty;
    public Platform platform;

    [Header("Admob")]
    public string admobAppID = string.Empty;
    public string admobInterstitialAdUnitID = string.Empty;
    public string admobRewardedVideoAdUnitID = string.Empty;
    public string admobBannerAdUnitID = string.Empty;
    public string admobNativeAdUnitID = string.Empty;

    [Header("AdColony")]
    public string adColonyAppID = string.Empty;
    public string adColonyInterstitialZoneID = string.Empty;
    public string adColonyRewardedVideoZoneID = string.Empty;

    [Header("AppLovin")]
    public string applovinSDKKey = string.Empty;

    [Header("Supersonic")]
    public string supersonicAppKey = string.Empty;

    [Header("ConsoliAds")]
    public string consoliAdsAppKey = string.Empty;

    public PriorityMediationManager mediationManager;

    public delegate void RewardedVideoAdCompleted();
    public static event RewardedVideoAdCompleted onRewardedVideoAdCompletedEvent;

    static ConsoliAds _instance;
    /// <summary>
    /// Nothing is looked up lazily: this is null until an Awake has run, and each Awake overwrites
    /// it, so the ConsoliAds that woke most recently is the one returned.
    /// </summary>
    public static ConsoliAds Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // The flag is copied once, so changing showLog after Awake has no effect on logging.
        CALogManager.Instance.enableLogs = showLog;

        // _instance is already set at this point, so code reached from the constructor or from
        // initialize that reads ConsoliAds.Instance (AdNetworkFactory reads every id through it)
        // finds this object.
        mediationManager = new PriorityMediationManager(gameObject.name, string.Empty, scenesList, hideAds, ChildDirected, userConsent);
        // Set before initialize, so initialization already sees the chosen mode.
        mediationManager.isRTB = isRTB;
        mediationManager.initialize();
    }

    public void ShowInterstitial(int index)
    {
        // In RTB mode the current ad is shown first and a new fetch is started right away, so the
        // next call to show has a fresh answer to use.
        if (isRTB)
        {
            mediationManager.showAdForRTB(AdFormat.INTERSTITIAL, index);
            fetchForRTB(index, AdFormat.INTERSTITIAL);
        }
        else
        {
            mediationManager.showInterstitial(index);
        }
    }

    public void LoadRewarded(int index)
    {
        if (isRTB)
        {
            // In RTB mode loading is the same server fetch that follows a show; no network is
            // asked directly.
            fetchForRTB(index, AdFormat.REWARDED);
        }
        else
        {
            mediationManager.loadRewardedVideo(index);
        }
    }

    public void ShowRewardedVideo(int index)
    {
        if (isRTB)
        {
            mediationManager.showAdForRTB(AdFormat.REWARDED, index);
            fetchForRTB(index, AdFormat.REWARDED);
        }
        else
        {
            mediationManager.showRewardedVideo(index);
            // A shown rewarded ad is not requested again on close, so the next one is loaded here.
            mediationManager.loadRewardedVideo(index);
        }
    }

    /// <summary>
    /// Asks the ad server for the placement again; with the first-call flag cleared, the reply
    /// also loads the networks it names.
    /// </summary>
    void fetchForRTB(int index, AdFormat format)
    {
        // The same flag is cleared for rewarded fetches too, not only for interstitials.
        mediationManager.isRTBFirstCallForInterstitial = false;
        RTBManager.Instance.fetchAdNetworkFromAPI(index, format);
    }

    #region Network callbacks

    public void onAdLoadSuccess(AdNetworkName networkName, AdFormat format)
    {
        CALogManager.Instance.Log("onAdLoadSuccess " + networkName + " " + format);
        // The format is only logged; the manager matches load results by network name alone.
        mediationManager.onAdLoadSuccess(networkName);
    }

    public void onAdLoadFailed(AdNetworkName networkName, AdFormat format)
    {
        CALogManager.Instance.Log("onAdLoadFailed " + networkName + " " + format);
        mediationManager.onAdLoadFailed(networkName);
    }

    /// <summary>
    /// Show-success and click callbacks are forwarded without logging.
    /// </summary>
    public void onAdShowSuccess(AdNetworkName networkName, AdFormat format)
    {
        mediationManager.onAdShowSuccess(networkName, format);
    }

    public void onAdShowFailed(AdNetworkName networkName, AdFormat format)
    {
        CALogManager.Instance.Log("onAdShowFailed " + networkName + " " + format);
        mediationManager.onAdShowFailed(networkName, format);
    }

    public void onAdClosed(AdNetworkName networkName, AdFormat format)
    {
        CALogManager.Instance.Log("onAdClosed " + networkName + " " + format);
        mediationManager.onAdClosed(networkName, format);
    }

    public void onAdClick(AdNetworkName networkName, AdFormat format)
    {
        mediationManager.onAdClick(networkName, format);
    }

    public void onRewardedVideoAdCompleted(AdNetworkName networkName)
    {
        CALogManager.Instance.Log("onRewardedVideoAdCompleted " + networkName);
        // The check is needed because a C# event with no subscribers is null and invoking it would
        // throw. The event carries no network name, so listeners cannot tell which network paid
        // the reward.
        if (onRewardedVideoAdCompletedEvent != null)
        {
            onRewardedVideoAdCompletedEvent();
        }
    }

    public void onGetRTBSuccess(AdFormat adType, int index, CAScene scene)
    {
        mediationManager.onGetRTBSuccess(adType, index, scene);
    }

    public void onGetRTBFail(AdFormat adType, int index)
    {
        mediationManager.onGetRTBFail(adType, index);
    }

    #endregion
}
