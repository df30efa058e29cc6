using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using Xunit;
using N = AdNetworkName;
using NI = AdNetworkNameInterstitial;
using NR = AdNetworkNameRewardedVideo;

// Job 29: interstitial by priority.
public class AdsInterstitialTests : AdsTestBase
{
    [Fact]
    public void ShowInterstitial_ShowsFirstLoadedNetworkSkippingEmptyAndUnavailable_AndReloadsItAfterClose()
    {
        // EMPTY slot, a network without a wrapper, AdColony without a zone (never loads), then two loaded ones.
        CAScene[] scenes = Scenes(new[] { NI.EMPTY, NI.CHARTBOOST, NI.ADCOLONY, NI.ADMOBINTERSTITIAL, NI.APPLOVININTERSTITIAL }, new[] { NR.ADMOBREWARDEDVIDEO });
        // An empty AdColony zone means AdColony can never load. All other ids are set, so AdMob
        // and AppLovin fill during the start-up Wait.
        ConsoliAds ads = StartAds(scenes, a => a.adColonyInterstitialZoneID = "");

        ads.ShowInterstitial(2);
        Wait(0.2f);

        // Placeholder 2 walks its list in order. EMPTY and Chartboost are passed over, AdColony is
        // requested once but has nothing, and AdMob, the first loaded network, gets the
        // impression. AppLovin, behind AdMob, is never requested.
        Assert.Equal(1, Stat("Req", N.ADCOLONY, 2));
        Assert.Equal(1, Stat("Imp", N.ADMOBINTERSTITIAL, 2));
        Assert.Equal(0, Stat("Req", N.APPLOVININTERSTITIAL, 2));

        // Closing re-requested AdMob, so it is shown again ahead of AppLovin.
        ads.ShowInterstitial(2);
        Wait(0.2f);

        // After its first show closed, AdMob was requested again and loaded again. On the second
        // show it therefore still comes ahead of AppLovin.
        Assert.Equal(2, Stat("Imp", N.ADMOBINTERSTITIAL, 2));
        Assert.Equal(0, Stat("Req", N.APPLOVININTERSTITIAL, 2));
        // AppLovin's SDK keeps its own preloaded interstitial, although the mediation never
        // requested it.
        Assert.True(AppLovin.HasPreloadedInterstitial(null));
    }

    [Fact]
    public void IsInterstitialAvailable_ChecksEveryNetworkUpToTheFirstEmptySlot()
    {
        // AdMob gets no fill; AppLovin is loaded.
        CAScene[] scenes = Scenes(new[] { NI.ADMOBINTERSTITIAL, NI.APPLOVININTERSTITIAL }, new[] { NR.ADMOBREWARDEDVIDEO });
        scenes[1].interstitialAndVideoDetails.networkList = new[] { NI.ADMOBINTERSTITIAL, NI.EMPTY, NI.APPLOVININTERSTITIAL };
        scenes[3].interstitialAndVideoDetails.networkList = new[] { NI.CHARTBOOST, NI.APPLOVININTERSTITIAL };
        ConsoliAds ads = StartAds(scenes, a => a.admobInterstitialAdUnitID = "");

        // AdMob has no fill, but AppLovin after it is loaded, so the check goes past the first
        // network and reports true.
        Assert.True(ads.mediationManager.isInterstitialAvailable(0));
        // Here EMPTY sits between AdMob and AppLovin. The check stops at EMPTY before reaching the
        // loaded AppLovin, so it reports false.
        Assert.False(ads.mediationManager.isInterstitialAvailable(1));
        // Chartboost has no wrapper but does not stop the check, so AppLovin after it makes
        // placeholder 3 available.
        Assert.True(ads.mediationManager.isInterstitialAvailable(3));
        // Placeholder 7 lies outside the seven scenes that Scenes builds (0 to 6), and the check
        // gives false rather than throwing.
        Assert.False(ads.mediationManager.isInterstitialAvailable(7));

        // AppLovin is never asked again by the mediation: its SDK loads the next one after a show.
        ads.ShowInterstitial(3);
        Wait(0.2f);
        Assert.True(ads.mediationManager.isInterstitialAvailable(3));
    }
}

// Job 30: rewarded video.
public class AdsRewardedTests : AdsTestBase
{
    [Fact]
    public void LoadRewarded_StartsAtSlotZeroAndMovesOnAfterAFailedLoad_RewardReachesTheDialog()
    {
        // AdMob (slot 0) gets no fill, AdColony (slot 1) fills; AdColony's interstitial zone loads at start.
        ConsoliAds ads = StartAds(Scenes(new[] { NI.ADCOLONY }, new[] { NR.ADMOBREWARDEDVIDEO, NR.ADCOLONYREWARDEDVIDEO }),
            a => a.admobRewardedVideoAdUnitID = "");
        int admobFailures = 0;
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.OnAdFailedToLoad += (s, e) => admobFailures++;
        // The AdColony interstitial zone that loaded at start does not make rewarded video
        // available for placeholder 6.
        Assert.False(ads.mediationManager.isRewardedVideoAvailable(6));

        ads.LoadRewarded(6);
        Wait(0.2f);
        // One AdMob failure, and the AdColony video in slot 1 then filled the placement.
        Assert.Equal(1, admobFailures);
        Assert.True(ads.mediationManager.isRewardedVideoAvailable(6));

        // Loading again starts over at slot 0, not at the network that filled.
        ads.LoadRewarded(6);
        Wait(0.2f);
        Assert.Equal(2, admobFailures);

        GameObject dialog = new GameObject("RewardedVideoBox");
        RewardedVideo rewardedVideo = dialog.AddComponent<RewardedVideo>();
        int unlocked = 0;
        RewardedVideo.onVideoAdCompletedItemUnlock += () => unlocked++;
        // WatchVideo shows the loaded AdColony video. After the Wait, the reward has fired
        // onVideoAdCompletedItemUnlock once, set isInteriorUnlock and deactivated the dialog, and
        // the impression is counted under AdColony rewarded at placeholder 6.
        rewardedVideo.WatchVideo();
        Wait(0.1f);

        Assert.Equal(1, unlocked);
        Assert.True(rewardedVideo.isInteriorUnlock);
        Assert.False(dialog.activeSelf);
        Assert.Equal(1, Stat("Imp", N.ADCOLONYREWARDEDVIDEO, 6));

        // A skipped video grants no reward.
        int rewards = 0;
        ConsoliAds.onRewardedVideoAdCompletedEvent += () => rewards++;
        // AdColony's reward callback is invoked directly with the success flag false, as for a
        // skipped video. The completed event subscribed just above must not fire.
        ads.GetComponent<CAAdColonyRewardedVideo>().HandleOnRewardGranted("adcolony-rewarded", false, string.Empty, 0);
        Assert.Equal(0, rewards);
    }

    [Fact]
    public void FailedRewardedLoads_WrapToSlotZeroAndStop()
    {
        // Neither network can fill: AdMob has no ad unit, AdColony no zone.
        ConsoliAds ads = StartAds(Scenes(new[] { NI.ADMOBINTERSTITIAL }, new[] { NR.ADMOBREWARDEDVIDEO, NR.ADCOLONYREWARDEDVIDEO }), a =>
        {
            a.admobRewardedVideoAdUnitID = "";
            a.adColonyRewardedVideoZoneID = "";
        });
        int admobFailures = 0;
        int adColonyFailures = 0;
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.OnAdFailedToLoad += (s, e) => admobFailures++;
        // AdColony reports a failed rewarded load through its interstitial zone event, so this
        // counts the failures of the rewarded zone.
        AdColony.Ads.OnRequestInterstitialFailedWithZone += zone => adColonyFailures++;

        ads.LoadRewarded(6);
        Wait(1f);

        // Even with a full second to retry, each network failed exactly once. After AdColony in
        // the last slot fails, loading wraps back to slot 0 and stops instead of cycling again.
        Assert.Equal(1, admobFailures);
        Assert.Equal(1, adColonyFailures);
        Assert.False(ads.mediationManager.isRewardedVideoAvailable(6));
    }
}

// Job 31: banners and the native ad.
public class AdsBannerNativeTests : AdsTestBase
{
    static CAScene[] BannerScenes()
    {
        CAScene[] scenes = Scenes(new[] { NI.ADMOBINTERSTITIAL }, new[] { NR.ADMOBREWARDEDVIDEO });
        // Placeholders 0 and 2 both use the AdMob banner, so one can reuse the other's banner.
        // Placeholder 1 switches to AppLovin, and placeholder 3 names Facebook.
        scenes[0].bannerDetails.enabled = true;
        scenes[0].bannerDetails.adType = AdNetworkNameBanner.ADMOBBANNER;
        scenes[0].bannerDetails.position = BannerPosition.Bottom;
        scenes[1].bannerDetails.enabled = true;
        scenes[1].bannerDetails.adType = AdNetworkNameBanner.APPLOVINBANNER;
        scenes[2].bannerDetails.enabled = true;
        scenes[2].bannerDetails.adType = AdNetworkNameBanner.ADMOBBANNER;
        // No wrapper is built for this one.
        scenes[3].bannerDetails.enabled = true;
        scenes[3].bannerDetails.adType = AdNetworkNameBanner.FACEBOOKBANNER;
        return scenes;
    }

    [Fact]
    public void ShowBanner_KeepsOneBannerVisible_HideBannerClearsIt()
    {
        ConsoliAds ads = StartAds(BannerScenes());
        // BannerView.VisibleCount is static, so these checks are made relative to the count before
        // this test shows anything.
        int before = GoogleMobileAds.Api.BannerView.VisibleCount;

        ads.mediationManager.showBanner(0);
        Wait(0.1f);
        Assert.Equal(before + 1, GoogleMobileAds.Api.BannerView.VisibleCount);

        ads.mediationManager.showBanner(1);
        Wait(0.1f);
        // Showing AppLovin's banner for placeholder 1 took AdMob's down, leaving one banner up.
        Assert.Equal(before, GoogleMobileAds.Api.BannerView.VisibleCount);
        Assert.True(AppLovin.IsBannerVisible);

        ads.mediationManager.hideBanner();
        Assert.False(AppLovin.IsBannerVisible);

        ads.mediationManager.showBanner(0);
        Wait(0.1f);
        Assert.Equal(before + 1, GoogleMobileAds.Api.BannerView.VisibleCount);

        // A banner asked for again replaces the one on screen.
        ads.GetComponent<CAAdmobBannerAd>().requestBanner(BannerSize.Banner, BannerPosition.Bottom);
        Wait(0.1f);
        Assert.Equal(before + 1, GoogleMobileAds.Api.BannerView.VisibleCount);

        // Placeholder 3's Facebook banner has no wrapper. The test only needs showBanner and
        // hideBanner to return without throwing.
        ads.mediationManager.showBanner(3);
        ads.mediationManager.hideBanner();
    }

    [Fact]
    public void ShowBanner_SameNetworkForAnotherPlacement_KeepsTheBannerAndCountsTheRequest()
    {
        ConsoliAds ads = StartAds(BannerScenes());
        int before = GoogleMobileAds.Api.BannerView.VisibleCount;

        ads.mediationManager.showBanner(0);
        Wait(0.1f);
        ads.mediationManager.showBanner(2);
        Wait(0.1f);

        // Not loaded again: one banner, one impression, but the request counts for both placements.
        Assert.Equal(before + 1, GoogleMobileAds.Api.BannerView.VisibleCount);
        // Both placements counted a request, but only placeholder 0, which actually loaded the
        // banner, counted an impression.
        Assert.Equal(1, Stat("Imp", N.ADMOBBANNER, 0));
        Assert.Equal(0, Stat("Imp", N.ADMOBBANNER, 2));
        Assert.Equal(1, Stat("Req", N.ADMOBBANNER, 0));
        Assert.Equal(1, Stat("Req", N.ADMOBBANNER, 2));
        ads.mediationManager.hideBanner();
    }

    /// <summary>
    /// These are six objects named Billboard1 to Billboard6, each with a MeshRenderer. The native
    /// ad code gets no reference to them, so it has to find them itself, and the tests then read
    /// their materials and children.
    /// </summary>
    static GameObject[] Billboards()
    {
        GameObject[] boards = new GameObject[6];
        for (int i = 0; i < boards.Length; i++)
        {
            boards[i] = new GameObject("Billboard" + (i + 1));
            boards[i].AddComponent<MeshRenderer>();
        }
        return boards;
    }

    static CAScene[] NativeScenes()
    {
        CAScene[] scenes = Scenes(new[] { NI.ADMOBINTERSTITIAL }, new[] { NR.ADMOBREWARDEDVIDEO });
        // Only placeholder 1 has a native ad, served by AdMob.
        scenes[1].nativeDetails.enabled = true;
        scenes[1].nativeDetails.adType = N.ADMOBNATIVEAD;
        return scenes;
    }

    [Fact]
    public void NativeAd_ConfiguredLoadedAndDrawnOnceOnBillboardsAndGround()
    {
        ConsoliAds ads = StartAds(NativeScenes());
        GameObject[] boards = Billboards();
        GameObject ground = new GameObject("Ground");

        // Every argument after the placeholder is null. The drawing relies only on the billboards
        // and on the Ground object created in the scene.
        ads.mediationManager.configureNativeAd(1, null, null, null, null, null, null, null);
        Wait(0.1f);
        ads.mediationManager.onGUIForNativeAd(1);
        // onGUIForNativeAd is called twice to show that the ad is drawn only once: Ground still
        // ends up with a single child.
        ads.mediationManager.onGUIForNativeAd(1);

        for (int i = 0; i < boards.Length; i++)
        {
            // With i starting at 0, Billboard1, 3 and 5 get Image2, and Billboard2, 4 and 6 get
            // Image1.
            Assert.Equal(i % 2 == 0 ? "Image2" : "Image1", boards[i].GetComponent<Renderer>().material.mainTexture.name);
        }
        Assert.Equal(1, ground.transform.childCount);
        string text = ground.transform.GetChild(0).GetComponent<TextMesh>().text;
        Assert.Contains("\n", text);
        Assert.DoesNotContain("-", text);
    }

    [Fact]
    public void NativeAd_FailedLoad_LabelsTwoBillboardsAndDrawsNothing()
    {
        // With an empty native ad unit id, AdMob's native load fails.
        ConsoliAds ads = StartAds(NativeScenes(), a => a.admobNativeAdUnitID = "");
        GameObject[] boards = Billboards();
        GameObject ground = new GameObject("Ground");

        ads.mediationManager.configureNativeAd(1, null, null, null, null, null, null, null);
        Wait(0.1f);
        ads.mediationManager.onGUIForNativeAd(1);

        // After the failure, only the first two billboards get a TextMesh label. No texture is
        // set, and Ground gets nothing.
        Assert.Equal("Ad failed to load", boards[0].transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal("Ad failed to load", boards[1].transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal(0, boards[2].transform.childCount);
        Assert.Null(boards[0].GetComponent<Renderer>().material.mainTexture);
        Assert.Equal(0, ground.transform.childCount);
    }
}

// Job 32: RTB.
public class AdsRtbTests : AdsTestBase
{
    /// <summary>
    /// The NetworkLayer object acts as the RTB server. Its ids are the primary and failover
    /// networks it returns for interstitial and rewarded placements.
    /// </summary>
    static NetworkLayer Server()
    {
        NetworkLayer layer = new GameObject("NetworkLayer").AddComponent<NetworkLayer>();
        layer.interstitialAdID = (int)N.ADMOBINTERSTITIAL;
        layer.interstitialFailOverAdID = (int)N.APPLOVININTERSTITIAL;
        layer.rewardedAdID = (int)N.ADMOBREWARDEDVIDEO;
        layer.rewardedFailOverAdID = (int)N.ADCOLONYREWARDEDVIDEO;
        return layer;
    }

    [Fact]
    public void Rtb_EveryPlacementUpdatedFromTheServer_PrimaryShownElseFailover_GzipReplyRead()
    {
        NetworkLayer layer = Server();
        // Every list starts as EMPTY. With isRTB set, start-up has already replaced each
        // placement's first network and failover with the server's ids, as the loop checks.
        CAScene[] scenes = Scenes(new[] { NI.EMPTY }, new[] { NR.EMPTY });
        // AdMob's interstitial never fills, so that placement needs its failover.
        ConsoliAds ads = StartAds(scenes, a =>
        {
            a.isRTB = true;
            a.admobInterstitialAdUnitID = "";
        });

        foreach (CAScene scene in scenes)
        {
            Assert.Equal(NI.ADMOBINTERSTITIAL, scene.interstitialAndVideoDetails.networkList[0]);
            Assert.Equal(NI.APPLOVININTERSTITIAL, scene.interstitialAndVideoDetails.failOver);
        }

        // No Wait is needed, because the counters are set by the time ShowInterstitial returns.
        // AdMob has no fill, so the AppLovin failover is requested with failover index 1, and
        // showing it leaves AppLovin with no preloaded interstitial.
        ads.ShowInterstitial(2);
        Assert.Equal(1, Stat("Req", N.ADMOBINTERSTITIAL, 2));
        Assert.Equal(1, Stat("Req", N.APPLOVININTERSTITIAL, 2, 1));
        Assert.False(AppLovin.HasPreloadedInterstitial(null));

        // From here the server gzips its reply. Placeholder 6 is still updated correctly, which
        // shows the compressed reply is read.
        layer.gzipResponse = true;
        int rewards = 0;
        ConsoliAds.onRewardedVideoAdCompletedEvent += () => rewards++;
        ads.LoadRewarded(6);
        Wait(0.2f);
        Assert.Equal(NR.ADMOBREWARDEDVIDEO, scenes[6].rewardedVideoDetails.networkList[0]);
        Assert.Equal(NR.ADCOLONYREWARDEDVIDEO, scenes[6].rewardedVideoDetails.failOver);

        ads.ShowRewardedVideo(6);
        Wait(0.1f);
        Assert.Equal(1, rewards);
        Assert.Equal(1, Stat("Imp", N.ADMOBREWARDEDVIDEO, 6));
        // AdMob filled, so the AdColony failover was never requested.
        Assert.Equal(0, Stat("Req", N.ADCOLONYREWARDEDVIDEO, 6));
    }

    [Fact]
    public void Rtb_NoServerFailsThePlacement_FailedAndCompletedAreAskedAgain_RequestedIsNot()
    {
        NetworkLayer layer = Server();
        // With the server object inactive, the RTB request for placeholder 6 fails. The list is
        // left as the very same array object.
        layer.gameObject.SetActive(false);
        CAScene[] scenes = Scenes(new[] { NI.ADMOBINTERSTITIAL }, new[] { NR.ADCOLONYREWARDEDVIDEO });
        ConsoliAds ads = StartAds(scenes, a => a.isRTB = true);
        NR[] rewarded = scenes[6].rewardedVideoDetails.networkList;

        ads.LoadRewarded(6);
        Wait(0.1f);
        Assert.Same(rewarded, scenes[6].rewardedVideoDetails.networkList);

        // Once the server is active again, the placement that failed is asked again, and this time
        // it receives AdMob.
        layer.gameObject.SetActive(true);
        ads.LoadRewarded(6);
        Wait(0.1f);
        Assert.Equal(NR.ADMOBREWARDEDVIDEO, scenes[6].rewardedVideoDetails.networkList[0]);

        // The previous request has completed, so this load asks the server again and gets
        // ConsoliAds. The next load follows without a Wait while that request is still
        // outstanding, so it is not sent, and the AdColony id set in between never reaches the
        // list.
        layer.rewardedAdID = (int)N.CONSOLIADSREWARDEDVIDEO;
        ads.LoadRewarded(6);
        layer.rewardedAdID = (int)N.ADCOLONYREWARDEDVIDEO;
        ads.LoadRewarded(6);
        Wait(0.1f);
        Assert.Equal(NR.CONSOLIADSREWARDEDVIDEO, scenes[6].rewardedVideoDetails.networkList[0]);
    }
}

// Job 33: ad statistics.
public class AdsStatisticsTests : AdsTestBase
{
    [Fact]
    public void Statistics_CountedFromAdEvents_Reported_ResetByTheReportAndWhole()
    {
        CAScene[] scenes = Scenes(new[] { NI.ADMOBINTERSTITIAL }, new[] { NR.ADMOBREWARDEDVIDEO });
        scenes[3].bannerDetails.enabled = true;
        scenes[3].bannerDetails.adType = AdNetworkNameBanner.ADMOBBANNER;
        ConsoliAds ads = StartAds(scenes);

        ads.mediationManager.showBanner(3);
        Wait(0.1f);
        // The click is reported for the AdMob banner that is showing at placeholder 3. Its single
        // row therefore holds one request, one impression and one click with no failover.
        ads.onAdClick(N.ADMOBBANNER, AdFormat.BANNER);

        JSONClass report = CAAdnetworkUtils.getQueueEventStats();
        Assert.Equal(1, report["eventStats"].Count);
        JSONNode row = report["eventStats"][0];
        Assert.Equal((int)N.ADMOBBANNER, row["adID"].AsInt);
        Assert.Equal(3, row["sceneID"].AsInt);
        Assert.Equal(1, row["request"].AsInt);
        Assert.Equal(1, row["impression"].AsInt);
        Assert.Equal(1, row["click"].AsInt);
        Assert.Equal(0, row["failover"].AsInt);

        // Passing the same report back subtracts exactly the counts it listed, which leaves no
        // rows.
        CAAdnetworkUtils.resetQueueEventStats(report);
        Assert.Equal(0, CAAdnetworkUtils.getQueueEventStats()["eventStats"].Count);

        ads.ShowInterstitial(3);
        Wait(0.1f);
        // The interstitial shown at placeholder 3 creates a fresh row.
        Assert.Equal(1, CAAdnetworkUtils.getQueueEventStats()["eventStats"].Count);
        // Without a report, the reset clears every counter.
        CAAdnetworkUtils.resetQueueEventStats();
        Assert.Equal(0, CAAdnetworkUtils.getQueueEventStats()["eventStats"].Count);
        ads.mediationManager.hideBanner();
    }

    [Fact]
    public void ResetByReport_SubtractsTheReportedCounts_AndLeavesCountersAtZeroAlone()
    {
        // A bare CARewardedVideo, given a network name, a placeholder and a failover flag, is
        // enough for the utils to store counters.
        AdNetwork network = new GameObject("Network").AddComponent<CARewardedVideo>();
        network.networkName = N.CONSOLIADSREWARDEDVIDEO;
        network.shownForPlaceholder = 6;
        network.isFailOver = true;
        // Seven requests are stored as failover, and then one impression as non-failover.
        for (int i = 0; i < 7; i++)
        {
            CAAdnetworkUtils.saveAdNetworkRequest(network);
        }
        network.isFailOver = false;
        CAAdnetworkUtils.saveAdNetworkImpression(network);

        // The server's report: 5 requests and 4 clicks with failover, although no click was stored.
        JSONClass sent = (JSONClass)JSON.Parse("{\"eventStats\":[{\"adID\":36,\"sceneID\":6,\"request\":5,\"impression\":0,\"click\":4,\"failover\":1}]}");
        CAAdnetworkUtils.resetQueueEventStats(sent);

        JSONNode rows = CAAdnetworkUtils.getQueueEventStats()["eventStats"];
        // Failover requests drop from 7 to 7 - 5 = 2. The 4 reported clicks meet a stored 0 and
        // stay at 0 instead of going negative. The non-failover row keeps its impression and comes
        // back first.
        Assert.Equal(2, rows.Count);
        Assert.Equal(0, rows[0]["failover"].AsInt);
        Assert.Equal(1, rows[0]["impression"].AsInt);
        Assert.Equal(1, rows[1]["failover"].AsInt);
        Assert.Equal(2, rows[1]["request"].AsInt);
        Assert.Equal(0, rows[1]["click"].AsInt);
    }

    [Fact]
    public void CompressJson_IsGzipBase64_AndUnZipReadsTheServersEightByteStrippedForm()
    {
        string text = "{\"package\":\"com.valvobex.construction\",\"region\":\"Zürich\",\"adType\":1}";

        byte[] gzip = System.Convert.FromBase64String(CAAdnetworkUtils.CompressJson(text));
        // 0x1f 0x8b are the two magic bytes that open every gzip stream.
        Assert.Equal(new byte[] { 0x1f, 0x8b }, new[] { gzip[0], gzip[1] });

        // UnZip gets the base64 of the gzip data with its first eight bytes removed, and must
        // return the original text, including the non-ASCII character.
        Assert.Equal(text, CAAdnetworkUtils.UnZip(System.Convert.ToBase64String(gzip, 8, gzip.Length - 8)));
    }

    [Fact]
    public void IntegratedAdNetworksList_JsonHoldsFoundWrappers_ListHoldsAbsentExiledIdsOnce()
    {
        // The input holds id 1 twice, id 13, the AdMob interstitial and the ConsoliAds rewarded
        // video.
        ArrayList result = CAAdnetworkUtils.getIntegratedAdNetworksList(new List<int> { 13, 1, (int)N.ADMOBINTERSTITIAL, 1, (int)N.CONSOLIADSREWARDEDVIDEO });

        // The first element holds the ids not found as wrappers: each appears once, as 1 then 13,
        // and the duplicate 1 is dropped.
        Assert.Equal(new List<int> { 1, 13 }, (List<int>)result[0]);
        JSONNode found = ((JSONClass)result[1])["appAdnetwork"];
        List<int> ids = new List<int>();
        for (int i = 0; i < found.Count; i++)
        {
            Assert.Equal(1, found[i]["isAdavailable"].AsInt);
            ids.Add(found[i]["adID"].AsInt);
        }
        // The JSON lists seven ids, each marked available, not only the two wrapper ids that were
        // passed in.
        Assert.Equal(new List<int> { 7, 8, 10, 11, 12, 21, 36 }, ids);
    }
}
