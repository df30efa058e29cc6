using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the network wrappers as components on the ConsoliAds object, each with its ids from
/// the ConsoliAds inspector.
/// </summary>
public class AdNetworkFactory
{
    Dictionary<AdNetworkName, Dictionary<string, string>> adNetworkIDs = new Dictionary<AdNetworkName, Dictionary<string, string>>();

    /// <summary>
    /// Reads the app and ad-unit ids of every supported network from ConsoliAds.Instance.
    /// </summary>
    public void setupAdNetworkIDs()
    {
        ConsoliAds consoliAds = ConsoliAds.Instance;
        adNetworkIDs.Clear();

        setIDs(AdNetworkName.ADMOBINTERSTITIAL, consoliAds.admobAppID, consoliAds.admobInterstitialAdUnitID);
        setIDs(AdNetworkName.ADMOBREWARDEDVIDEO, consoliAds.admobAppID, consoliAds.admobRewardedVideoAdUnitID);
        setIDs(AdNetworkName.ADMOBBANNER, consoliAds.admobAppID, consoliAds.admobBannerAdUnitID);
        setIDs(AdNetworkName.ADMOBNATIVEAD, consoliAds.admobAppID, consoliAds.admobNativeAdUnitID);
        setIDs(AdNetworkName.ADCOLONY, consoliAds.adColonyAppID, consoliAds.adColonyInterstitialZoneID);
        setIDs(AdNetworkName.ADCOLONYREWARDEDVIDEO, consoliAds.adColonyAppID, consoliAds.adColonyRewardedVideoZoneID);
        setIDs(AdNetworkName.APPLOVININTERSTITIAL, consoliAds.applovinSDKKey, string.Empty);
        setIDs(AdNetworkName.APPLOVINBANNER, consoliAds.applovinSDKKey, string.Empty);
        setIDs(AdNetworkName.SUPERSONICBANNER, consoliAds.supersonicAppKey, string.Empty);
        setIDs(AdNetworkName.CONSOLIADSREWARDEDVIDEO, consoliAds.consoliAdsAppKey, string.Empty);
    }

    void setIDs(AdNetworkName networkName, string appID, string adUnitID)
    {
        Dictionary<string, string> ids = new Dictionary<string, string>();
        ids["appID"] = appID;
        ids["adUnitID"] = adUnitID;
        adNetworkIDs[networkName] = ids;
    }

    /// <summary>
    /// Interstitial and rewarded wrappers; null for a network without one.
    /// </summary>
    public AdNetwork getAdNetworkInstance(AdNetworkName networkName)
    {
        switch (networkName)
        {
            case AdNetworkName.ADMOBINTERSTITIAL:
                return addAdNetwork<CAAdmobInterstitial>(networkName, AdFormat.INTERSTITIAL, true);
            case AdNetworkName.ADMOBREWARDEDVIDEO:
                return addAdNetwork<CAAdmobRewardedVideo>(networkName, AdFormat.REWARDED, true);
            case AdNetworkName.ADCOLONY:
                return addAdNetwork<CAAdColony>(networkName, AdFormat.INTERSTITIAL, true);
            case AdNetworkName.ADCOLONYREWARDEDVIDEO:
                return addAdNetwork<CAAdColonyRewardedVideo>(networkName, AdFormat.REWARDED, true);
            case AdNetworkName.APPLOVININTERSTITIAL:
                return addAdNetwork<CAApplovinInterstitial>(networkName, AdFormat.INTERSTITIAL, false);
            case AdNetworkName.CONSOLIADSREWARDEDVIDEO:
                return addAdNetwork<CARewardedVideo>(networkName, AdFormat.REWARDED, false);
        }
        return null;
    }

    /// <summary>
    /// Banner wrappers; null for a network without one.
    /// </summary>
    public AdNetwork getBannerInstance(AdNetworkName networkName)
    {
        switch (networkName)
        {
            case AdNetworkName.ADMOBBANNER:
                return addAdNetwork<CAAdmobBannerAd>(networkName, AdFormat.BANNER, true);
            case AdNetworkName.APPLOVINBANNER:
                return addAdNetwork<CAApplovinBannerAd>(networkName, AdFormat.BANNER, false);
#if SUPERSONIC
            case AdNetworkName.SUPERSONICBANNER:
                return addAdNetwork<CASupersonicBannerAd>(networkName, AdFormat.BANNER, true);
#endif
        }
        return null;
    }

    /// <summary>
    /// Native wrappers; null for a network without one.
    /// </summary>
    public AdNetwork getNativeAdInstance(AdNetworkName networkName)
    {
        switch (networkName)
        {
            case AdNetworkName.ADMOBNATIVEAD:
                return addAdNetwork<CAAdmobNative>(networkName, AdFormat.NATIVE, true);
        }
        return null;
    }

    T addAdNetwork<T>(AdNetworkName networkName, AdFormat format, bool hasRequestCallback) where T : AdNetwork
    {
        T adNetwork = ConsoliAds.Instance.gameObject.AddComponent<T>();
        adNetwork.networkName = networkName;
        adNetwork.format = format;
        adNetwork.adIDs = adNetworkIDs[networkName];
        adNetwork.hasRequestCallback = hasRequestCallback;
        return adNetwork;
    }
}
