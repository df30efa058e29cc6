using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#if SUPERSONIC
internal class CASupersonicBannerAd : AdNetwork
{
    public class VideoScript : MonoBehaviour
    {
        void Start()
        {
        }
    }

    IronSourceBannerSize adSize;
    IronSourceBannerPosition adPosition;

    public CASupersonicBannerAd()
    {
    }

    public override IEnumerator initialize(string gameObjectName, string deviceID, bool userConsent)
    {
        CALogManager.Instance.Log(GetType().Name + ": initialize --- START ");
        setUserConsent(userConsent);
        CASupersonicManager.Instance.startSupersonic(adIDs["appID"]);
       
        IronSourceEvents.onBannerAdLoadedEvent += HandleBannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += HandleBannerAdLoadFailedEvent;

        IronSourceEvents.onBannerAdClickedEvent += HandleBannerAdClickedEvent;

        IronSourceEvents.onBannerAdScreenPresentedEvent += HandleBannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += HandleBannerAdScreenDismissedEvent;

        IronSourceEvents.onBannerAdLeftApplicationEvent += HandleBannerAdLeftApplicationEvent; 
      
        isInitialized = true;
        CALogManager.Instance.Log(GetType().Name + ": initialize --- END ");
        yield return "success";
    }


    #region Request Methods

    public override void requestBanner(BannerSize bannerSize, BannerPosition bannerPosition)
    {
        CALogManager.Instance.Log(GetType().Name + ": requestBanner --- START ");
        switch (bannerSize)
        {
            case BannerSize.Banner: adSize = IronSourceBannerSize.BANNER;
                break;
            case BannerSize.IABBanner: adSize = IronSourceBannerSize.LARGE_BANNER;
                break;
            case BannerSize.MediumRectangle: adSize = IronSourceBannerSize.RECTANGLE_BANNER;
                break;
            case BannerSize.SmartBanner: adSize = IronSourceBannerSize.SMART_BANNER;
                break;
            default: adSize = IronSourceBannerSize.BANNER;
                break;
        }
        switch (bannerPosition)
        {
            case BannerPosition.Top: adPosition = IronSourceBannerPosition.TOP;
                break;
            case BannerPosition.Bottom: adPosition = IronSourceBannerPosition.BOTTOM;
                break;
            default:
                adPosition = IronSourceBannerPosition.BOTTOM;
                break;
        }

        IronSource.Agent.loadBanner(adSize, adPosition);
        CALogManager.Instance.Log(GetType().Name + ": requestBanner --- END ");
    }

    #endregion

    #region showing Methods

    public override void showBanner()
    {
        IronSource.Agent.displayBanner();
    }

    public override void hideBanner()
    {
        IronSource.Agent.hideBanner();               
        IronSource.Agent.destroyBanner();
    }

    public override void setUserConsent(bool consent)
    {
    }

    #endregion

    #region delegates

    public void HandleBannerAdLoadedEvent()
    {
        CALogManager.Instance.Log("Ad view loaded.");
        ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.SUPERSONICBANNER, AdFormat.BANNER);
    }

    public void HandleBannerAdLoadFailedEvent(IronSourceError error)
    {        
        ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.SUPERSONICBANNER, AdFormat.BANNER);
    }

    public void HandleBannerAdScreenPresentedEvent()
    {
        ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.SUPERSONICBANNER, AdFormat.BANNER);
    }

    public void HandleBannerAdClickedEvent()
    {
        ConsoliAds.Instance.onAdClick(AdNetworkName.SUPERSONICBANNER, AdFormat.BANNER);
    }

    public void HandleBannerAdScreenDismissedEvent()
    {
        ConsoliAds.Instance.onAdClosed(AdNetworkName.SUPERSONICBANNER, AdFormat.BANNER);
    }

    public void HandleBannerAdLeftApplicationEvent()
    {
        ConsoliAds.Instance.onAdClosed(AdNetworkName.SUPERSONICBANNER, AdFormat.BANNER);        
    }
    #endregion
}

#endif
