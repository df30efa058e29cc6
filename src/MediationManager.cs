/*
 * Routes ad requests from game scenes to ad network objects and tracks their load and show state.
 * initialize builds a table of network objects keyed by AdNetworkName, either from the networks
 * each scene lists or, in RTB mode, from every enum value, then starts each one's initialize
 * coroutine on ConsoliAds.Instance. Show and load calls take a scene index into scenesArray, look
 * up the scene's configured networks in that table and call into the matching AdNetwork object.
 * Network callbacks such as onAdLoadSuccess, onAdClosed and onAdShowFailed then update those
 * objects' isAdLoaded, shownForPlaceholder and isFailOver flags. PriorityMediationManager supplies
 * the non-RTB interstitial and rewarded logic, trying each scene's networks in list order until
 * one shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MediationManager
{
    /// <summary>
    /// Both values are passed to every network's initialize call; listenerObjectName stays empty
    /// until a subclass constructor sets it.
    /// </summary>
    public string listenerObjectName = string.Empty, uniqueDeviceID;
    /// <summary>
    /// Callers address scenes by their position in this array, the scene index. The int value of a
    /// scene's placeholderName is the scene ID handed to the networks, so the two numbers are not
    /// interchangeable.
    /// </summary>
    public CAScene[] scenesArray;
    /// <summary>
    /// isHideAds limits initialization to rewarded networks and blocks banner and native shows.
    /// isRTB selects the RTB setup in initialize and turns off the automatic reload of non-rewarded
    /// networks after a failed show or a close. isCOPPA is stored but not read in this class.
    /// </summary>
    public bool isHideAds, isCOPPA, isRTB;
    /// <summary>
    /// Maps AdNetworkName to one shared AdNetwork object, so a network listed by several scenes or
    /// formats is built and initialized once. Only non-null factory results are stored.
    /// </summary>
    public Hashtable adNetworksObjHashTable = new Hashtable();
    public AdNetworkFactory adNetworkFactory = new AdNetworkFactory();
    /// <summary>
    /// While true, RTB responses only update the scene config and do not trigger a load; this class
    /// never sets it to false.
    /// </summary>
    public bool isRTBFirstCallForInterstitial = true;
    public bool userConsent = true;
    /// <summary>
    /// Banner network currently on screen, or NONE; showBanner uses it to hide the previous
    /// network's banner when a scene switches networks.
    /// </summary>
    AdNetworkNameBanner currentVisibleBanner = AdNetworkNameBanner.NONE;
    List<int> pendingInterstitialReqSceneIndexList = new List<int>();
    List<int> pendingRewardedReqSceneIndexList = new List<int>();

    /// <summary>
    /// The base versions report nothing available and do nothing; PriorityMediationManager
    /// overrides all six.
    /// </summary>
    public virtual bool isInterstitialAvailable(int index) { return false; }
    public virtual bool isRewardedVideoAvailable(int index) { return false; }
    public virtual void showInterstitial(int index) { }
    public virtual void onAdLoadFailed(AdNetworkName placeholderName) { }
    public virtual void showRewardedVideo(int index) { }
    public virtual void loadRewardedVideo(int index) { }


    #region Base Manager code

    /// <summary>
    /// initialize method handels:
    /// creating different adNetwork hashTable
    /// intializing different adNetawork
    /// reciving the respone from rtb in case of is it true
    /// initial reqeust will be send to different ad network
    /// </summary>
    /// <returns>The initialize.</returns>
    public bool initialize()
    {
        bool success = false;
        // Network IDs are set up before any instance is created or initialized.
        adNetworkFactory.setupAdNetworkIDs();
        if (isRTB)
        {
            // createAdNetworkHashTableForRTB always returns true, so the RTB path always
            // initializes the networks before RTBManager receives the scenes.
            if (createAdNetworkHashTableForRTB())
            {
                inititalizeAdNetworks();
                success = true;
            }
            RTBManager.Instance.initialize(scenesArray);
            // Only interstitial configs are requested here, one per scene.
            loadAdNetworksAndFailoverForAllScenes();
            CALogManager.Instance.Log("Auto Mediation: initializing all Integrated Adnetworks ");
        }
        else if (createAdNetworkHashTable())
        {
            inititalizeAdNetworks();
            success = true;
        }
        return success;
    }

    /// <summary>
    /// create priority list combination of Hastable and list<string> for AdNetworkPriorityList
    /// </summary>
    /// <returns><c>true</c>, if priority list was created, <c>false</c> otherwise.</returns>
    public bool createAdNetworkHashTable()
    {
        bool success = true;
        // Each scene may add a banner network, its interstitial and rewarded lists, and both
        // failovers. Because of the ContainsKey checks, a name shared by several scenes yields one
        // object. A name the factory returns null for is not stored, so it is requested again at
        // each later scene that lists it.
        foreach (CAScene scene in scenesArray)
        {
            //Banner
            if (scene.bannerDetails.enabled)
            {
                // The cast keeps the numeric value, so a banner value keys the same table entry as
                // the AdNetworkName with that number.
                AdNetworkName placeholderName = (AdNetworkName)scene.bannerDetails.adType;
                if (!adNetworksObjHashTable.ContainsKey(placeholderName))
                {
                    // Banners come from getBannerInstance, while every other entry here uses
                    // getAdNetworkInstance.
                    AdNetwork adObj = adNetworkFactory.getBannerInstance(placeholderName);

                    if (adObj != null)
                    {
                        adNetworksObjHashTable[placeholderName] = adObj;
                    }
                }
            }

            //Interstitial and Rewarded
            foreach (AdNetworkNameInterstitial network in scene.interstitialAndVideoDetails.networkList)
            {
                if (!adNetworksObjHashTable.ContainsKey((AdNetworkName)network))
                {
                    AdNetwork adObj = adNetworkFactory.getAdNetworkInstance((AdNetworkName)network);

                    if (adObj != null)
                    {
                        adNetworksObjHashTable[(AdNetworkName)network] = adObj;
                    }
                }
            }

            foreach (AdNetworkNameRewardedVideo network in scene.rewardedVideoDetails.networkList)
            {
                if (!adNetworksObjHashTable.ContainsKey((AdNetworkName)network))
                {
                    AdNetwork adObj = adNetworkFactory.getAdNetworkInstance((AdNetworkName)network);

                    if (adObj != null)
                    {
                        adNetworksObjHashTable[(AdNetworkName)network] = adObj;
                    }
                }
            }

            //failover
            AdNetworkNameInterstitial failoverAdNetworkName = scene.interstitialAndVideoDetails.failOver;
            // Failover networks are added even when they appear in no list, so showAdForRTB and
            // loadAdForRTB can find them.
            if (!adNetworksObjHashTable.ContainsKey((AdNetworkName)failoverAdNetworkName))
            {
                AdNetwork adObj = adNetworkFactory.getAdNetworkInstance((AdNetworkName)failoverAdNetworkName);

                if (adObj != null)
                {
                    adNetworksObjHashTable[(AdNetworkName)failoverAdNetworkName] = adObj;
                }
            }


            AdNetworkNameRewardedVideo failoverAdNetworkNameRewarded = scene.rewardedVideoDetails.failOver;
            if (!adNetworksObjHashTable.ContainsKey((AdNetworkName)failoverAdNetworkNameRewarded))
            {
                AdNetwork adObj = adNetworkFactory.getAdNetworkInstance((AdNetworkName)failoverAdNetworkNameRewarded);

                if (adObj != null)
                {
                    adNetworksObjHashTable[(AdNetworkName)failoverAdNetworkNameRewarded] = adObj;
                }
            }
        }

        return success;
    }

    public bool createAdNetworkHashTableForRTB()
    {
        bool success = true;
        // Enumerates every AdNetworkName value, EMPTY included, so the table holds every network
        // the factory can build, whatever the scenes list.
        foreach (AdNetworkName network in System.Enum.GetValues(typeof(AdNetworkName)))
        {
            if (!adNetworksObjHashTable.ContainsKey(network))
            {
                AdNetwork adObj = adNetworkFactory.getAdNetworkInstance(network);

                if (adObj != null)
                {
                    adNetworksObjHashTable[network] = adObj;
                }
            }
        }

        return success;
    }

    public void inititalizeAdNetworks()
    {
        // Each stored network's initialize runs as a coroutine started on ConsoliAds.Instance,
        // with the same listener name, device ID and consent flag.
        foreach (DictionaryEntry adObject in adNetworksObjHashTable)
        {
            AdNetwork adAbstractClass = (AdNetwork)adObject.Value;

            // With isHideAds set, only rewarded networks are initialized. The others stay in the
            // table, but their initialize is not started here.
            if (isHideAds)
            {
                if (adAbstractClass.format != AdFormat.REWARDED)
                {
                   continue;
                }
            }

           
            if (adAbstractClass != null)
            {
                CALogManager.Instance.Log("Initializing ad " + adAbstractClass.networkName);
                ConsoliAds.Instance.StartCoroutine(adAbstractClass.initialize(listenerObjectName, uniqueDeviceID, userConsent));
            }
            else
            {
                CALogManager.Instance.Log("NULL ad " + adObject.Key);
            }
        }

        // If neither ConsoliAds entry was built, a CONSOLIADS instance is created and initialized
        // anyway, and this step ignores isHideAds. That instance is not added to the table, so
        // lookups by that name still return null.
        if ((!adNetworksObjHashTable.ContainsKey(AdNetworkName.CONSOLIADS)) && (!adNetworksObjHashTable.ContainsKey(AdNetworkName.CONSOLIADSREWARDEDVIDEO)))
        {
            AdNetwork adObject = adNetworkFactory.getAdNetworkInstance(AdNetworkName.CONSOLIADS);

            if (adObject != null)
            {
                CALogManager.Instance.Log("Initializing ad " + adObject.networkName);
                ConsoliAds.Instance.StartCoroutine(adObject.initialize(listenerObjectName, uniqueDeviceID, userConsent));
            }
            else
            {
                CALogManager.Instance.Log("NULL ad " + AdNetworkName.CONSOLIADS);
            }
            CALogManager.Instance.Log("Initializing consoli if no consoli slot....");
        }
    }

    void loadAdNetworksAndFailoverForAllScenes()
    {
        // Asks RTBManager for an interstitial config for each scene index in turn.
        for (int sceneIndex = 0; sceneIndex < scenesArray.Length; sceneIndex++)
        {
            CAScene Scene = scenesArray[sceneIndex];
            int sceneId = (int)Scene.placeholderName;
           
            RTBManager.Instance.fetchAdNetworkFromAPI(sceneIndex, AdFormat.INTERSTITIAL);
        }
    }

    /// <summary>
    /// Shows the banner ad.
    /// </summary>
    /// <param name="sceneIndex">Scene index.</param>
    public void showBanner(int sceneIndex)
    {
        CALogManager.Instance.Log(this.GetType().Name + ": showBanner --- START ");

        // Nothing is shown when ads are hidden, when the index is past the end, or when the
        // scene's banner is disabled.
        if (!isHideAds)
        {
            if (sceneIndex < scenesArray.Length)
            {
                if (scenesArray[sceneIndex].bannerDetails.enabled)
                {
                    CAScene currentScene = scenesArray[sceneIndex];
                    // The Hashtable indexer returns null for a missing key: a banner type the
                    // factory could not build shows nothing.
                    AdNetwork adObject = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)currentScene.bannerDetails.adType];
                    if (adObject == null)
                    {
                        return;
                    }
                    CALogManager.Instance.Log(this.GetType().Name + ": banner found --- " + adObject.networkName);

                    // When a banner from the same network is already up, nothing is requested or
                    // shown again, but the placeholder and request record below are still updated.
                    // Example: scene 0 shows network A, then scene 2 also uses A; A keeps its
                    // banner and shownForPlaceholder becomes scene 2's ID.
                    if (currentVisibleBanner != AdNetworkNameBanner.NONE)
                    {
                        // Compares the numeric values of the banner enum and the network's
                        // AdNetworkName.
                        if ((int)currentVisibleBanner != (int)adObject.networkName)
                        {
                            // The old banner is hidden before the new network requests and shows
                            // its own.
                            AdNetwork visibleBanner = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)currentVisibleBanner];
                            if (visibleBanner != null)
                            {
                                visibleBanner.hideBanner();
                            }
                            adObject.requestBanner(currentScene.bannerDetails.size, currentScene.bannerDetails.position);
                            adObject.showBanner();
                        }
                    }
                    else
                    {
                        adObject.requestBanner(currentScene.bannerDetails.size, currentScene.bannerDetails.position);
                        adObject.showBanner();
                    }

                    // Records which placeholder the banner belongs to and logs a request for it,
                    // the same-network case included.
                    adObject.shownForPlaceholder = (int)currentScene.placeholderName;
                    CAAdnetworkUtils.saveAdNetworkRequest(adObject);
                    currentVisibleBanner = currentScene.bannerDetails.adType;
                }
            }
        }

        CALogManager.Instance.Log(this.GetType().Name + ": showBanner --- END ");
    }

    /// <summary>
    /// Hides the banner ad.
    /// </summary>
    public void hideBanner()
    {
        // Only a tracked banner is hidden. The marker is reset to NONE either way, so the next
        // showBanner always requests a fresh banner.
        if (currentVisibleBanner != AdNetworkNameBanner.NONE)
        {
            AdNetwork adObject = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)currentVisibleBanner];
            if (adObject != null)
            {
                CALogManager.Instance.Log("Hiding Banner");
                adObject.hideBanner();
                adObject.shownForPlaceholder = -1;
            }
            else
            {
                CALogManager.Instance.Log("unable to hide Banner");
            }
        }

        currentVisibleBanner = AdNetworkNameBanner.NONE;
    }

    public void showAdForRTB(AdFormat adType, int index)
    {
        // Reads only slot 0 of the scene's list as the primary and the scene's failOver as the
        // backup. Any other ad format leaves both EMPTY and the method does nothing.
        CAScene Scene = scenesArray[index];
        int sceneId = (int)Scene.placeholderName;
        AdNetwork primaryAd = null;

        AdNetworkName primaryAdName = AdNetworkName.EMPTY;
        AdNetworkName failoverAdName = AdNetworkName.EMPTY;
        bool isShown = false;

        if (adType == AdFormat.INTERSTITIAL)
        {
            // skipFirst together with IsFirst suppresses the show; IsFirst is not changed here.
            if (Scene.interstitialAndVideoDetails.skipFirst && Scene.interstitialAndVideoDetails.IsFirst)
            {
                CALogManager.Instance.Log("skipFirst is enable for this scene ");
                return;
            }
            primaryAdName = (AdNetworkName)Scene.interstitialAndVideoDetails.networkList[0];
            failoverAdName = (AdNetworkName)Scene.interstitialAndVideoDetails.failOver;
        }
        else if (adType == AdFormat.REWARDED)
            {
            if (Scene.rewardedVideoDetails.skipFirst && Scene.rewardedVideoDetails.IsFirst)
            {
                CALogManager.Instance.Log("skipFirst is enable for this scene ");
                return;
            }

            primaryAdName = (AdNetworkName)Scene.rewardedVideoDetails.networkList[0];
            failoverAdName = (AdNetworkName)Scene.rewardedVideoDetails.failOver;
        }

        //Logics to show ad comes here.................................
        if (primaryAdName != AdNetworkName.EMPTY)
        {
            // The failover is tried only inside this EMPTY check, so a scene whose slot 0 is EMPTY
            // shows nothing at all.
            primaryAd = (AdNetwork)adNetworksObjHashTable[primaryAdName];
            if (primaryAd != null)
            {
                CALogManager.Instance.Log("showAdForRTB: for Scene Index " + index + " " + primaryAd);
                isShown = showAd(primaryAdName, sceneId);
            }

            // The failover is tried when the primary is missing from the table or showAd returns
            // false.
            if (!isShown)
            {
                CALogManager.Instance.Log("showAdForRTB: unable to show PrimaryAd");

                //if primary ad with primaryAdName is UNABLE TO SHOW at this point
                //then try to showFailover Ad here.........
                if (failoverAdName != AdNetworkName.EMPTY)
                {
                    AdNetwork failoverAd = (AdNetwork)adNetworksObjHashTable[failoverAdName];
                    if (failoverAd != null)
                    {
                        // isFailOver is set before the show; onAdClosed, onAdShowFailed and
                        // saveAdNetworkClick reset it for non-banner formats.
                        failoverAd.isFailOver = true;
                        isShown = showAd(failoverAdName, sceneId);
                        if (isShown)
                        {
                            CALogManager.Instance.Log(failoverAdName + " shown as (failover Ad)");
                        }
                        else
                        {
                            CALogManager.Instance.Log("showAdForRTB: unable to show failOver ad " + failoverAdName);
                        }
                    }
                }
            }
            else
            {
                CALogManager.Instance.Log(primaryAd.networkName + " shown as " + (primaryAd.format == AdFormat.REWARDED ? "rewarded video" : "Interstitial") + " (Primary Ad)");
            }
        }
    }

    /// <summary>
    /// type must be a key in the table; the callers here look the object up and check it for null
    /// before calling.
    /// </summary>
    public bool showAd(AdNetworkName type, int sceneID)
    {
        bool success = true;
        AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[type];
        CALogManager.Instance.Log(this.GetType().Name + ": showAd --- START ");
        CALogManager.Instance.Log(this.GetType().Name + ": Showing ad " + adObj.networkName);
        CALogManager.Instance.Log(this.GetType().Name + ": isInitialized " + adObj.isInitialized);
        CALogManager.Instance.Log(this.GetType().Name + ": isAdLoaded " + adObj.isAdLoaded);
        // The placeholder and request record are stored before the attempt, so a request is logged
        // even when the show fails.
        adObj.shownForPlaceholder = sceneID;
        
        CAAdnetworkUtils.saveAdNetworkRequest(adObj);
      
        // A network with hasRequestCallback must have a loaded ad; the result of its showAd is
        // ignored and success stays true. Any other network only needs isInitialized, and its
        // showAd return value becomes the result.
        if (adObj.hasRequestCallback)
            {
            if (adObj.isInitialized && adObj.isAdLoaded)
            {
                adObj.showAd(sceneID);
                CALogManager.Instance.Log("showAd: Ad shown " + adObj.networkName);
            }
            else
            {
                success = false;
                // Outside RTB, a non-rewarded network that had nothing loaded is asked to load
                // again right away, with request argument 1.
                if (!isRTB && adObj.format != AdFormat.REWARDED)
                {
                    adObj.requestAd(1);
                }
            }
        }
        else if (adObj.isInitialized)
        {
            success = adObj.showAd(sceneID);
            CALogManager.Instance.Log("showAd: Ad shown " + adObj.networkName);
        }
        else
        {
            success = false;
        }

        if (!success)
        {
            // Failures are reported to ConsoliAds.Instance with the network's own name and format.
            ConsoliAds.Instance.onAdShowFailed(adObj.networkName, adObj.format);
        }

        // isAdLoaded is cleared after every attempt, shown or not, so a loaded ad serves one show
        // and onAdLoadSuccess must set it again.
        adObj.isAdLoaded = false;//code is added for single response request

        CALogManager.Instance.Log(this.GetType().Name + ": showAd --- END ");

        return success;
    }

    public void onGetRTBSuccess(AdFormat adType, int index, CAScene scene_new)
    {
        CALogManager.Instance.Log("UpdateSceneFinishedForRTB: for SceneID " + index);

        // A null response leaves the scene as it was and also skips the load below.
        if (scene_new == null) {
            return;
        }
        if (adType == AdFormat.INTERSTITIAL)
        {
            // The list is replaced by a new array of the response's length, but only slot 0 is
            // copied; the other slots hold the enum's default value. Example: a response list of 3
            // yields [response[0], default, default]. The RTB show and load code reads only slot 0
            // and failOver.
            scenesArray[index].interstitialAndVideoDetails.networkList = new AdNetworkNameInterstitial[scene_new.interstitialAndVideoDetails.networkList.Length];
            scenesArray[index].interstitialAndVideoDetails.networkList[0] = scene_new.interstitialAndVideoDetails.networkList[0];
            scenesArray[index].interstitialAndVideoDetails.failOver = scene_new.interstitialAndVideoDetails.failOver;
        }
        else if (adType == AdFormat.REWARDED)
        {
            scenesArray[index].rewardedVideoDetails.networkList = new AdNetworkNameRewardedVideo[scene_new.rewardedVideoDetails.networkList.Length];
            scenesArray[index].rewardedVideoDetails.networkList[0] = scene_new.rewardedVideoDetails.networkList[0];
            scenesArray[index].rewardedVideoDetails.failOver = scene_new.rewardedVideoDetails.failOver;
        }

        // While isRTBFirstCallForInterstitial is true, the update is stored without loading.
        if (!isRTBFirstCallForInterstitial)
        {
            loadAdForRTB(adType, index);
        }
    }

    public void onGetRTBFail(AdFormat adType, int index)
    {
        CALogManager.Instance.Log("UpdateSceneFinishedForRTB: for SceneID " + index);
        
        // On failure the scene keeps its previous networks, and those are loaded instead.
        if (!isRTBFirstCallForInterstitial)
        {
            loadAdForRTB(adType, index);
        }
    }

    /// <summary>
    /// CALL ONLY AFTER SCENEUPDATION FOR RTB IS FINISHED.........
    /// </summary>
    /// <param name="adType">Ad format.</param>
    /// <param name="index">Scene index.</param>
    public void loadAdForRTB(AdFormat adType, int index)
    {
        // Requests both the primary (slot 0) and the failover at once, so a backup can be loaded
        // alongside the primary. Each request needs the network initialized and not already
        // loaded. requestAd receives the scene ID, not the index.
        CAScene Scene = scenesArray[index];
        int sceneId = (int)Scene.placeholderName;
        AdNetworkName primaryAdName = AdNetworkName.EMPTY;
        AdNetworkName failoverAdName = AdNetworkName.EMPTY;

        AdNetwork primaryAd = null;
        AdNetwork failoverAd = null;

        if (adType == AdFormat.INTERSTITIAL)
        {
            primaryAdName = (AdNetworkName)Scene.interstitialAndVideoDetails.networkList[0];
            failoverAdName = (AdNetworkName)Scene.interstitialAndVideoDetails.failOver;
        }
        else if (adType == AdFormat.REWARDED)
        {
            primaryAdName = (AdNetworkName)Scene.rewardedVideoDetails.networkList[0];
            failoverAdName = (AdNetworkName)Scene.rewardedVideoDetails.failOver;
        }

        if (primaryAdName != AdNetworkName.EMPTY)
        {
            primaryAd = (AdNetwork)adNetworksObjHashTable[primaryAdName];
            if (primaryAd != null && primaryAd.isInitialized && !primaryAd.isAdLoaded)
            {
                primaryAd.requestAd(sceneId);
            }
        }

        if (failoverAdName != AdNetworkName.EMPTY)
        {
            failoverAd = (AdNetwork)adNetworksObjHashTable[failoverAdName];
            if (failoverAd != null && failoverAd.isInitialized && !failoverAd.isAdLoaded)
            {
                failoverAd.requestAd(sceneId);
            }
        }
    }

    public void onAdLoadSuccess(AdNetworkName type)
    {
        // Marks the network ready for the next showAd. Resetting loadedForPlaceholderIndex to -1
        // ends the rewarded fallback chain that PriorityMediationManager.onAdLoadFailed follows.
        AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[type];
        adObj.isAdLoaded = true;
        adObj.loadedForPlaceholderIndex = -1;
    }

    public void onAdClosed(AdNetworkName type, AdFormat format)
    {
        AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[type];
        // -1 means the network is showing for no placeholder.
        adObj.shownForPlaceholder = -1;

        if (format != AdFormat.BANNER)
        {
            adObj.isFailOver = false;
            // Outside RTB, a closed non-rewarded ad triggers a new load with request argument 1,
            // so the network can have another ad ready.
            if (!isRTB && adObj.format != AdFormat.REWARDED)
            {
                AdNetwork getObj = getFromAdNetworkList(type);
                if (getObj != null)
                {
                    getObj.requestAd(1);
                }
            }
        }
    }

    public void onAdClick(AdNetworkName type, AdFormat format)
    {
        CALogManager.Instance.Log("Ad clicked " + type);
        saveAdNetworkClick(type, format);
    }

    public void onAdShowSuccess(AdNetworkName name, AdFormat format)
    {
        CALogManager.Instance.Log("shown " + name);
        // The impression is saved against the network object stored under name; format is not
        // used.
        saveAdNetworkImpression(name, format);
    }

    public void onAdShowFailed(AdNetworkName type, AdFormat format)
    {
        // Banner failures leave the flags alone; other formats clear the placeholder and failover
        // state, as onAdClosed does.
        if (format != AdFormat.BANNER)
        {
	        AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[type];
	        adObj.shownForPlaceholder = -1;
	        adObj.isFailOver = false;
        }
    }

    #endregion

    #region Native Ad
    /// <summary>
    /// Configure the nativeAd with all the UI asset Object.
    /// </summary>
    /// <param name="sceneIndex">Scene index.</param>
    public void configureNativeAd(int sceneIndex, GameObject unityGameObject, Text title, Text socialContext, Image coverImage, Image iconImage, Text callToAction, Button callToActionButton)
    {
        CALogManager.Instance.Log(this.GetType().Name + ": showNativeAd --- START ");

        if (sceneIndex < scenesArray.Length)
        {
            if (scenesArray[sceneIndex].nativeDetails.enabled)
            {
                CAScene currentScene = scenesArray[sceneIndex];

                AdNetwork adObject = null;
                // Only the first call for a native network builds, initializes and configures it.
                // Later calls, even with different UI objects, change nothing because the key
                // already exists. If an interstitial or rewarded network already sits under the
                // same AdNetworkName key, no native object is built or configured.
                if (!adNetworksObjHashTable.ContainsKey((AdNetworkName)currentScene.nativeDetails.adType))
                {
                    adObject = adNetworkFactory.getNativeAdInstance((AdNetworkName)currentScene.nativeDetails.adType);

                    if (adObject != null)
                    {
                        adNetworksObjHashTable[(AdNetworkName)currentScene.nativeDetails.adType] = adObject;
                        // initialize receives null as the device ID here.
                        adObject.initialize(listenerObjectName, null, userConsent);
                        adObject.configureNativeAd(unityGameObject, title, socialContext, coverImage, iconImage, callToAction, callToActionButton);
                    }
                    else
                    {
                        CALogManager.Instance.Log("Factory Failed...");
                        return;
                    }
                }
            }
        }

        CALogManager.Instance.Log(this.GetType().Name + ": showBanner --- END ");
    }

    public void onGUIForNativeAd(int sceneIndex)
    {
        if (sceneIndex < scenesArray.Length)
        {
            if (scenesArray[sceneIndex].nativeDetails.enabled)
            {
                CAScene currentScene = scenesArray[sceneIndex];

                AdNetwork adObject = null;
                // Forwards to the configured native network; a scene whose native network was
                // never configured only logs.
                adObject = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)currentScene.nativeDetails.adType];

                if (adObject != null)
                {
                    adObject.onGUIForNativeAd();
                }
                else
                {
                    CALogManager.Instance.Log("Native AD not Configured...");
                    return;
                }
            }
        }

    }

    /// <summary>
    /// Shows the native ad.
    /// </summary>
    /// <param name="index">Scene index.</param>
    public void showNativeAd(int index)
    {
        CALogManager.Instance.Log(this.GetType().Name + ": showNativeAd --- START ");

        if (!isHideAds)
        {
            if (index < scenesArray.Length)
            {
                if (scenesArray[index].nativeDetails.enabled)
                {
                    CAScene currentScene = scenesArray[index];
                    AdNetwork adObject = null;

                    // configureNativeAd must have run for this scene's native network first;
                    // otherwise the show is skipped.
                    if (!adNetworksObjHashTable.ContainsKey((AdNetworkName)currentScene.nativeDetails.adType))
                    {
                        CALogManager.Instance.Log("Native AD not Configured...");
                        return;
                    }

                    adObject = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)currentScene.nativeDetails.adType];

                    // Unlike showAd, success is not checked and isAdLoaded is left unchanged.
                    adObject.shownForPlaceholder = (int)currentScene.placeholderName;
                    CAAdnetworkUtils.saveAdNetworkRequest(adObject);
                    adObject.showAd((int)currentScene.placeholderName);
                }
            }
        }

        CALogManager.Instance.Log(this.GetType().Name + ": showNativeAd --- END ");
    }

    #endregion

    #region COMMON METHODS

    /// <summary>
    /// Returns the first index without removing it, or -1 when the list is empty.
    /// </summary>
    public int peekIndexForFailedCallback (List<int> sceneIndexForLoadCallbackList) {
        if (sceneIndexForLoadCallbackList.Count > 0 )
        {
            int sceneIDFromPeek = sceneIndexForLoadCallbackList[0];
            return sceneIDFromPeek;
        }

        return -1;
    }

    /// <summary>
    /// Returns null for a missing key. The Hashtable indexer also returns null in that case, so the
    /// check only makes this explicit.
    /// </summary>
    public AdNetwork getFromAdNetworkList(AdNetworkName type)
    {
        if (adNetworksObjHashTable.ContainsKey(type))
        {
            return (AdNetwork)adNetworksObjHashTable[type];
        }
        return null;
    }

    /// <summary>
    /// Save the adNetwork Impression in queue sharedpreferances.
    /// </summary>
    /// <param name="type">Ad network name.</param>
    /// <param name="format">Ad format.</param>
    void saveAdNetworkImpression(AdNetworkName type, AdFormat format)
    {
        CALogManager.Instance.Log("saveQueueImpression: AD LIST CONTAINS THIS NETWORK");
        AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[type];
        CAAdnetworkUtils.saveAdNetworkImpression(adObj);
    }

    /// <summary>
    /// Save the adNetwork Click in queue sharedpreferances.
    /// </summary>
    /// <param name="type">Ad network name.</param>
    /// <param name="format">Ad format.</param>
    void saveAdNetworkClick(AdNetworkName type, AdFormat format)
    {
        // A click on a non-banner ad ends that ad's show state, as a close does, before the click
        // is saved.
        AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[type];

        if (format != AdFormat.BANNER)
        {
            adObj.shownForPlaceholder = -1;
            adObj.isFailOver = false;
        }

        CAAdnetworkUtils.saveAdNetworkClick(adObj);
    }

    /// <summary>
    /// Converts a scene index into the scene ID that the networks receive.
    /// </summary>
    int getSceneIDFromScene(int sceneIndex)
    {
        CAScene currentScene = scenesArray[sceneIndex];
        return (int)currentScene.placeholderName;
    }

    #endregion
}


/// <summary>
/// Non-RTB mediation: each scene's interstitial and rewarded networks are tried in list order.
/// </summary>
public class PriorityMediationManager : MediationManager
{
    /// <summary>
    /// isRTB is not set here and keeps its default false. As a result, initialize builds the table
    /// from the scenes' own lists, and showAd reloads non-rewarded networks that fail to show.
    /// </summary>
    public PriorityMediationManager(string gameObjectName, string uniqueDeviceID, CAScene[] scenesArray, bool isHideAds, bool isCOPPA, bool userConsent)
    {
        listenerObjectName = gameObjectName;
        this.uniqueDeviceID = uniqueDeviceID;
        this.scenesArray = scenesArray;
        this.isHideAds = isHideAds;
        this.isCOPPA = isCOPPA;
        this.userConsent = userConsent;
    }

    public override void showInterstitial(int index)
    {
        // Indexes at or past the end are only logged.
        if (index < scenesArray.Length)
        {
            CAScene currentScene = scenesArray[index];
            CALogManager.Instance.Log("Showing Scene " + currentScene.placeholderName);

            if (currentScene.interstitialAndVideoDetails.networkList.Length <= 0)
            {
                CALogManager.Instance.Log("Scene List is Empty");
                return;
            }

            showInterstitialWithPriority(currentScene, index);
        }
        else
        {
            CALogManager.Instance.Log("sceneList.Length " + scenesArray.Length);
        }
    }

    void showInterstitialWithPriority(CAScene currentScene, int index)
    {
        int sceneID = (int)currentScene.placeholderName;
        AdNetworkName networkName = AdNetworkName.EMPTY;

        // Walks the list in priority order and stops at the first network that shows. Example:
        // with [A, EMPTY, B] and A not loaded, A fails (and is asked to reload if its format is
        // not rewarded), EMPTY is skipped, then B is tried.
        for (int adNetworkCounter = 0; adNetworkCounter < currentScene.interstitialAndVideoDetails.networkList.Length; adNetworkCounter++)
        {
            // With skipFirst and IsFirst both set, every pass takes the else branch, so nothing is
            // shown; IsFirst is not changed here.
            if (!currentScene.interstitialAndVideoDetails.skipFirst || !currentScene.interstitialAndVideoDetails.IsFirst)
            {
                networkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[adNetworkCounter];
                if (networkName == AdNetworkName.EMPTY)
                {
                    CALogManager.Instance.Log("Continuing showInterstitialWithPriority because slot is empty");
                    continue;
                }

                AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[networkName];
                if (adObj != null)
                {
                    if (showAd(networkName, sceneID))
                    {
                        CALogManager.Instance.Log(networkName + " shown successfully breaking showInterstitialWithPriority");
                        break;
                    }
                    else
                    {
                        CALogManager.Instance.Log(networkName + " unable to show at index " + adNetworkCounter);
                    }
                }
                else if (adObj == null)
                {
                    CALogManager.Instance.Log("AdNetwork SDK not found. Moving to next...");
                    continue;
                }
            }
            else
            {
                CALogManager.Instance.Log("skipping Ad due to skip first is true and is first Ad");
            }
        }
    }

    public override bool isInterstitialAvailable(int index)
    {
        bool isAvailable = false;

        // Equivalent to index < scenesArray.Length.
        if (scenesArray.Length - 1 >= index)
        {
            CAScene currentScene = scenesArray[index];
            int sceneID = (int)currentScene.placeholderName;
            if (currentScene.interstitialAndVideoDetails.networkList.Length > 0)
            {
                for (int j = 0; j < currentScene.interstitialAndVideoDetails.networkList.Length; j++)
                {
                    AdNetworkName networkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[j];

                    // Checking stops at the first EMPTY slot, so networks after it are not
                    // considered. Example: with [A, EMPTY, B] and only B ready, the result is
                    // false.
                    if (networkName == AdNetworkName.EMPTY)
                    {
                        break;
                    }

                    AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[networkName];

                    // Availability comes from each network's isAdAvailable for the scene ID; the
                    // loop does not stop at the first hit.
                    if (adObj != null && adObj.isAdAvailable(sceneID))
                    {
                        isAvailable = true;
                    }
                }
            }
            else
            {
                CALogManager.Instance.Log("Scene List is Empty");
            }
        }

        return isAvailable;
    }

    public override bool isRewardedVideoAvailable(int index)
    {
        bool isAvailable = false;
        if (scenesArray.Length - 1 >= index)
        {
            CAScene currentScene = scenesArray[index];
            int sceneID = (int)currentScene.placeholderName;

            if (currentScene.rewardedVideoDetails.networkList.Length > 0)
            {
                for (int j = 0; j < currentScene.rewardedVideoDetails.networkList.Length; j++)
                {
                    AdNetworkNameRewardedVideo networkName = currentScene.rewardedVideoDetails.networkList[j];

                    // Stops at the first EMPTY slot, as in isInterstitialAvailable.
                    if (networkName == AdNetworkNameRewardedVideo.EMPTY)
                    {
                        break;
                    }
                    AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)networkName];
                    if (adObj != null && adObj.isAdAvailable(sceneID))
                    {
                        isAvailable = true;
                    }
                }
            }
            else
            {
                CALogManager.Instance.Log("Scene List is Empty");
            }
        }

        return isAvailable;
    }

    public override void onAdLoadFailed(AdNetworkName placeholder)
    {
        // The failed network is marked not loaded; for non-rewarded formats nothing more happens
        // here.
        AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[placeholder];
        adObj.isAdLoaded = false;

        if (adObj.format == AdFormat.REWARDED)
        {

            //get next in list from scene as failed to load
            CALogManager.Instance.Log("LoadNextAdFromSceneList for non RTB");
            // A scene index set by loadRewardedVideo or by an earlier step of this chain; -1 means
            // no chain is running for this network.
            int loadedForSceneIndex = adObj.loadedForPlaceholderIndex;
            if (loadedForSceneIndex != -1)
            {
                CAScene Scene = scenesArray[loadedForSceneIndex];
                int sceneId = (int)Scene.placeholderName;

                AdNetworkName networkName_failForSceneIndex;
                int count = 0, maxCount = 0;

                // Count advances cyclically through the list. Example: with 3 networks, Count 0
                // becomes 1, so slot 1 is loaded next. When slot 2 fails, (2+1) % 3 gives 0 and
                // the chain stops instead of starting over.
                Scene.rewardedVideoDetails.Count = (Scene.rewardedVideoDetails.Count + 1) % Scene.rewardedVideoDetails.networkList.Length;
                count = Scene.rewardedVideoDetails.Count;
                maxCount = Scene.rewardedVideoDetails.networkList.Length - 1;
                networkName_failForSceneIndex = (AdNetworkName)Scene.rewardedVideoDetails.networkList[count];

                AdNetwork primaryAd = (AdNetwork)adNetworksObjHashTable[networkName_failForSceneIndex];

                // A missing object or an EMPTY slot ends the chain without a request.
                if (primaryAd != null && networkName_failForSceneIndex != AdNetworkName.EMPTY)
                {
                    // Reaching slot 0 again clears the marker, so a later failure of that network
                    // does not restart the chain.
                    if (count > maxCount || count == 0)
                    {
                        primaryAd.loadedForPlaceholderIndex = -1;
                    }
                    else if (!primaryAd.isAdLoaded)
                    {
                        // The next network takes over the scene index, so its own failure
                        // continues the chain.
                        primaryAd.loadedForPlaceholderIndex = loadedForSceneIndex;
                        primaryAd.requestAd(sceneId);
                    }
                    else
                    {
                        CALogManager.Instance.Log("LoadSecondaryAd " + primaryAd.networkName + " is already loaded");
                    }
                }
            }
        }
    }

    public override void loadRewardedVideo(int index)
    {
        CAScene Scene = scenesArray[index];
        int sceneId = (int)Scene.placeholderName;

        // An empty list ends here; otherwise slot 0 is the primary.
        if (Scene.rewardedVideoDetails.networkList.Length == 0)
        {
            CALogManager.Instance.Log("Rewarded Video list is empty");
            return;
        }

        // Count is reset to 0 so the failure chain in onAdLoadFailed starts from the top of the
        // list.
        Scene.rewardedVideoDetails.Count = 0;

        AdNetworkName primaryAdName = (AdNetworkName)Scene.rewardedVideoDetails.networkList[Scene.rewardedVideoDetails.Count];

        if (primaryAdName.Equals(AdNetworkName.EMPTY))
        {
            return;
        }
        AdNetwork primaryAd = (AdNetwork)adNetworksObjHashTable[primaryAdName];
        if (primaryAd != null)
        {
            // Recorded before the initialization check, so it is set even when no request is made.
            primaryAd.loadedForPlaceholderIndex = index;
        }

        if (primaryAd != null && primaryAd.isInitialized)
        {
            if (!primaryAd.isAdLoaded)
            {
                primaryAd.requestAd(sceneId);
            }
            else
            {
                CALogManager.Instance.Log("Adnetwork " + primaryAd.networkName + " is already loaded");
            }
        }
    }

    public override void showRewardedVideo(int index)
    {
        if (index < scenesArray.Length)
        {
            CAScene currentScene = scenesArray[index];
            int sceneID = (int)currentScene.placeholderName;
            CALogManager.Instance.Log("Showing Scene " + currentScene.placeholderName);

            // An empty rewarded list is only logged; nothing is shown.
            if (currentScene.rewardedVideoDetails.networkList.Length <= 0)
            {
                CALogManager.Instance.Log("Scene List is Empty");
                return;
            }

            showRewardedVideoWithPriority(currentScene, index);
        }
    }

    void showRewardedVideoWithPriority(CAScene currentScene, int index)
    {
        int sceneID = (int)currentScene.placeholderName;

        for (int j = 0; j < currentScene.rewardedVideoDetails.networkList.Length; j++)
        {
            // As in showInterstitialWithPriority, skipFirst with IsFirst set skips every slot.
            if (!currentScene.rewardedVideoDetails.skipFirst || !currentScene.rewardedVideoDetails.IsFirst)
            {
                AdNetworkName networkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[j];

                if (networkName.Equals(AdNetworkName.EMPTY))
                {
                    continue;
                }

                AdNetwork adObj = (AdNetwork)adNetworksObjHashTable[networkName];
                // A failed show of a rewarded network is not followed by a reload in showAd, since
                // that reload is limited to non-rewarded formats; the loop simply tries the next
                // slot.
                if (adObj != null && showAd(networkName, sceneID))
                {
                    break;
                }
                else if (adObj == null)
                {
                    CALogManager.Instance.Log("showRewardedVideoWithPriority, AdNetwork SDK not found. Moving to next...");
                }
            }
        }
    }
}
