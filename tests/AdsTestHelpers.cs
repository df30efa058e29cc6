using System;
using UnityEngine;

/// <summary>
/// Builds ConsoliAds the way the game's host does: inactive object, inspector fields, then active,
/// so Awake builds and initializes the PriorityMediationManager. Scenes 0..6 have placeholder = index.
/// </summary>
public abstract class AdsTestBase : TestBase
{
    protected static CAScene[] Scenes(AdNetworkNameInterstitial[] interstitials, AdNetworkNameRewardedVideo[] rewarded)
    {
        CAScene[] scenes = new CAScene[7];
        for (int i = 0; i < scenes.Length; i++)
        {
            CAScene scene = new CAScene();
            scene.placeholderName = (PlaceholderName)i;
            scene.interstitialAndVideoDetails = new CAInterstitialMediationDetails();
            scene.interstitialAndVideoDetails.networkList = (AdNetworkNameInterstitial[])interstitials.Clone();
            scene.rewardedVideoDetails = new CARewardedVideoMediationDetails();
            scene.rewardedVideoDetails.networkList = (AdNetworkNameRewardedVideo[])rewarded.Clone();
            scene.bannerDetails = new CABannerMediationDetails();
            scene.nativeDetails = new CANativeMediationDetails();
            scenes[i] = scene;
        }
        return scenes;
    }

    /// <summary>Every id filled (so every SDK fills) unless <paramref name="configure"/> empties one.</summary>
    protected static ConsoliAds StartAds(CAScene[] scenes, Action<ConsoliAds> configure = null)
    {
        GameObject go = new GameObject("ConsoliAds");
        go.SetActive(false);
        ConsoliAds ads = go.AddComponent<ConsoliAds>();
        ads.scenesList = scenes;
        ads.bundleIdentifier = "com.valvobex.construction";
        ads.admobAppID = "admob-app";
        ads.admobInterstitialAdUnitID = "admob-interstitial";
        ads.admobRewardedVideoAdUnitID = "admob-rewarded";
        ads.admobBannerAdUnitID = "admob-banner";
        ads.admobNativeAdUnitID = "admob-native";
        ads.adColonyAppID = "adcolony-app";
        ads.adColonyInterstitialZoneID = "adcolony-interstitial";
        ads.adColonyRewardedVideoZoneID = "adcolony-rewarded";
        ads.applovinSDKKey = "applovin-key";
        ads.supersonicAppKey = "supersonic-key";
        ads.consoliAdsAppKey = "consoliads-key";
        if (configure != null)
        {
            configure(ads);
        }
        go.SetActive(true);
        Wait(0.1f);
        return ads;
    }

    /// <summary>A statistics counter ("Req", "Imp", "Clk") of a network at a placeholder, not failover.</summary>
    protected static int Stat(string tag, AdNetworkName network, int scene, int failOver = 0)
    {
        return PlayerPrefs.GetInt(tag + "_AdNetworkType_" + (int)network + "_SceneType_" + scene + "_FO_" + failOver, 0);
    }
}
