using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every network wrapper. The factory fills networkName, format, adIDs ("appID",
/// "adUnitID") and hasRequestCallback; the mediation manager keeps the state flags.
/// </summary>
public abstract class AdNetwork : MonoBehaviour
{
    public AdNetworkName networkName;
    public AdFormat format;
    public Dictionary<string, string> adIDs;
    public bool isInitialized;
    public bool isAdLoaded;
    public bool hasRequestCallback;
    public bool isFailOver;
    public int shownForPlaceholder = -1;
    public int loadedForPlaceholderIndex = -1;

    public abstract IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent);

    public virtual bool showAd(int sceneID)
    {
        return false;
    }

    public virtual bool isAdAvailable(int sceneID)
    {
        return false;
    }

    public virtual void requestAd(int sceneID)
    {
    }

    public virtual void setUserConsent(bool userConsent)
    {
    }

    public virtual void requestBanner(BannerSize adSize, BannerPosition adPosition)
    {
    }

    public virtual void showBanner()
    {
    }

    public virtual void hideBanner()
    {
    }

    public virtual void onGUIForNativeAd()
    {
    }

    /// <summary>
    /// Native wrappers draw into the scene themselves, so the base only starts loading the ad.
    /// </summary>
    public virtual void configureNativeAd(GameObject unityGameObject, Text title, Text socialContext, Image coverImage, Image iconImage, Text callToAction, Button callToActionButton)
    {
        requestAd(0);
    }
}
