/*
 * Drives the game from typed commands. Start resets the application and GameManager, configures
 * and switches on the ConsoliAds object, registers five scenes with build indexes taken from the
 * Scenes enum, and loads PlayerSelection, stepping two frames so its scripts have started. Run
 * splits a line into words and lets Parse resolve objects and numbers before anything changes. The
 * returned action then runs, followed by one 1/30-second frame. Find and Show walk the active
 * Transforms and name objects by their slash-separated hierarchy path. Unknown commands, unknown
 * objects and malformed arguments are printed as errors rather than thrown out of Run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: creates the ad mediation object, registers the scenes, steps frames
/// and turns typed player actions into button presses, moves, taps and waits.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Each Step advances the game by this much, so one second of game time is 30 frames; Wait
    /// converts seconds to frames with it.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// A fresh app start: ConsoliAds, the five scenes, then PlayerSelection loaded and started.
    /// </summary>
    public static void Start()
    {
        // Application and GameManager state are cleared first, so a restart begins at level 1 with
        // player 0 and no game status, as a first launch does.
        Application.Reset();
        GameManager.Instance.CurrentLevel = 1;
        GameManager.Instance.CurrentPlayer = 0;
        GameManager.Instance.Initialized = false;
        GameManager.Instance.GameStatus = null;
        // Created before any scene is registered or loaded, so it is already configured when the
        // first scene's scripts start.
        CreateConsoliAds();
        // Each scene is registered under its enum name, with the enum value as its build index.
        // Splash, MainMenu and LevelSelection get empty callbacks and so have nothing built for
        // them.
        SceneManager.RegisterScene(Scenes.Splash.ToString(), (int)Scenes.Splash, () => { });
        SceneManager.RegisterScene(Scenes.MainMenu.ToString(), (int)Scenes.MainMenu, () => { });
        SceneManager.RegisterScene(Scenes.LevelSelection.ToString(), (int)Scenes.LevelSelection, () => { });
        SceneManager.RegisterScene(Scenes.PlayerSelection.ToString(), (int)Scenes.PlayerSelection, SelectionScene.Create);
        SceneManager.RegisterScene(Scenes.GamePlay.ToString(), (int)Scenes.GamePlay, GamePlayScene.Create);
        SceneManager.LoadScene(Scenes.PlayerSelection.ToString());
        // The load happens at the end of the first frame; the scene's scripts start in the second.
        Step();
        Step();
    }

    /// <summary>
    /// The object stays inactive while every field is filled and is switched on only at the end, so
    /// the component's Awake and OnEnable see the complete configuration.
    /// </summary>
    static void CreateConsoliAds()
    {
        GameObject go = new GameObject("ConsoliAds");
        go.SetActive(false);
        ConsoliAds ads = go.AddComponent<ConsoliAds>();
        ads.showLog = false;
        ads.bundleIdentifier = "com.valvobex.construction";
        ads.platform = Platform.Google;
        ads.admobAppID = "admob-app-1";
        ads.admobInterstitialAdUnitID = "admob-interstitial-1";
        // Left empty: the first rewarded network fails to load and the next one is used.
        ads.admobRewardedVideoAdUnitID = "";
        ads.admobBannerAdUnitID = "admob-banner-1";
        ads.adColonyAppID = "adcolony-app-1";
        ads.adColonyInterstitialZoneID = "adcolony-zone-interstitial";
        ads.adColonyRewardedVideoZoneID = "adcolony-zone-rewarded";
        ads.applovinSDKKey = "applovin-key-1";
        ads.supersonicAppKey = "supersonic-key-1";
        ads.consoliAdsAppKey = "consoliads-key-1";
        // Seven entries, with PlaceholderName cast from indexes 0 to 6. Each uses the same
        // interstitial and rewarded network order, and only placeholder 0 gets a banner.
        ads.scenesList = new CAScene[7];
        for (int i = 0; i < ads.scenesList.Length; i++)
        {
            CAScene scene = new CAScene();
            scene.placeholderName = (PlaceholderName)i;
            scene.interstitialAndVideoDetails = new CAInterstitialMediationDetails();
            scene.interstitialAndVideoDetails.networkList = new AdNetworkNameInterstitial[]
            {
                AdNetworkNameInterstitial.ADMOBINTERSTITIAL, AdNetworkNameInterstitial.APPLOVININTERSTITIAL
            };
            scene.interstitialAndVideoDetails.failOver = AdNetworkNameInterstitial.EMPTY;
            scene.rewardedVideoDetails = new CARewardedVideoMediationDetails();
            scene.rewardedVideoDetails.networkList = new AdNetworkNameRewardedVideo[]
            {
                AdNetworkNameRewardedVideo.ADMOBREWARDEDVIDEO, AdNetworkNameRewardedVideo.ADCOLONYREWARDEDVIDEO
            };
            scene.bannerDetails = new CABannerMediationDetails();
            scene.bannerDetails.enabled = i == 0;
            scene.bannerDetails.adType = i == 0 ? AdNetworkNameBanner.ADMOBBANNER : AdNetworkNameBanner.NONE;
            scene.nativeDetails = new CANativeMediationDetails();
            ads.scenesList[i] = scene;
        }
        go.SetActive(true);
    }

    public static void Step()
    {
        Application.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // Rounds to the nearest whole frame: wait 1 gives 30 frames and wait 0.1 gives 3, while
        // wait 0.01 gives 0.3, rounded to 0, so no frame is stepped; a negative time also steps
        // none.
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames; i++)
        {
            Step();
        }
    }

    /// <summary>
    /// Performs one typed action. Every action but wait and show is followed by one frame.
    /// </summary>
    public static void Run(string line)
    {
        // A null separator array splits on any whitespace, and dropping empty entries means
        // repeated spaces or tabs yield no empty words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Action action;
        // Parsing and the object lookup happen before anything in the game changes, so a bad line
        // prints an error and steps no frame.
        try
        {
            action = Parse(words);
        }
        catch (HostError e)
        {
            Console.WriteLine("error: " + e.Message);
            return;
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("error: usage: " + Usage(words[0]));
            return;
        }
        if (action == null)
        {
            return;
        }
        // An exception from the action itself is reported, and the following frame is still
        // stepped.
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + words[0] + " threw " + e.GetType().Name + ": " + e.Message);
        }
        Step();
    }

    /// <summary>
    /// Checks the words and finds the object; returns the action to run, or null for wait and
    /// show, which run here.
    /// </summary>
    static Action Parse(string[] w)
    {
        // Names and numbers are resolved here, while the action is built, so the returned lambdas
        // only capture finished values.
        switch (w[0])
        {
            case "click":
                // Click checks at this point that the object has a Button and that the button is
                // interactable.
                return Click(Find(w[1]));
            case "move":
                GameObject target = Find(w[1]);
                Vector3 position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                // Sets the world position directly, moving the object in one jump rather than
                // driving it there.
                return () => target.transform.position = position;
            case "tap":
                Vector3 point = new Vector3(Number(w[1]), Number(w[2]), 0);
                // The tap is a screen point with z fixed at 0.
                return () => Input.Tap(point);
            case "press":
                string pressed = w[1];
                return () => Input.SetButton(pressed, true);
            case "release":
                string released = w[1];
                return () => Input.SetButton(released, false);
            // wait and show do their work during parsing and return null, so Run adds no extra
            // frame after them.
            case "wait":
                Wait(Number(w[1]));
                return null;
            case "show":
                Show();
                return null;
        }
        throw new HostError("unknown command '" + w[0] + "' (click, move, tap, press, release, wait, show)");
    }

    static string Usage(string command)
    {
        switch (command)
        {
            case "click": return "click <object>";
            case "move": return "move <object> x y z";
            case "tap": return "tap x y";
            case "press": return "press <button>";
            case "release": return "release <button>";
            case "wait": return "wait <seconds>";
        }
        // Any other command, including show, is echoed as its own usage.
        return command;
    }

    static float Number(string text)
    {
        // The invariant culture makes a dot the decimal separator whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static Action Click(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        if (button == null)
        {
            throw new HostError("'" + go.name + "' is not a button");
        }
        if (!button.interactable)
        {
            throw new HostError("'" + go.name + "' is not interactable");
        }
        // The click listeners are invoked directly, without any pointer event.
        return () => button.onClick.Invoke();
    }

    /// <summary>
    /// The active object with this name, or whose hierarchy path ends with "Parent/Child".
    /// </summary>
    public static GameObject Find(string name)
    {
        // With a slash, a name must equal the full path or a suffix that starts at a path
        // boundary: HUD/Pause matches Canvas/HUD/Pause but not Canvas/MyHUD/Pause. Without a
        // slash, only the object's own name is compared. Retry, for instance, exists in four
        // dialogs and needs its parent whenever more than one of them is active.
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string path = Path(t);
            if (name.Contains("/") ? path == name || path.EndsWith("/" + name) : t.name == name)
            {
                found.Add(t.gameObject);
            }
        }
        if (found.Count == 0)
        {
            throw new HostError("no active object '" + name + "'");
        }
        if (found.Count > 1)
        {
            throw new HostError("'" + name + "' is ambiguous (" + found.Count + " active objects); use Parent/Child");
        }
        return found[0];
    }

    static string Path(Transform t)
    {
        // Builds the path from the root down by recursing to the parent first.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// Prints every active object holding a Text or Button, in hierarchy order.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("--- screen ---");
        // Only root transforms start a walk and their children are reached through ShowTree, so
        // each object is printed once.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                ShowTree(t);
            }
        }
    }

    static void ShowTree(Transform t)
    {
        // An inactive object hides its whole subtree, because the recursion stops here.
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        Button button = t.GetComponent<Button>();
        Text text = t.GetComponent<Text>();
        // An object with both a Button and a Text is listed as a button. Newlines in a text are
        // escaped so every entry stays on one line, and a null text prints as empty quotes.
        if (button != null)
        {
            Console.WriteLine("  " + Path(t) + " [button" + (button.interactable ? "]" : ", disabled]"));
        }
        else if (text != null)
        {
            Console.WriteLine("  " + Path(t) + ": \"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
        }
        for (int i = 0; i < t.childCount; i++)
        {
            ShowTree(t.GetChild(i));
        }
    }
}

/// <summary>
/// A typed action that cannot be carried out (unknown command or object).
/// </summary>
class HostError : Exception
{
    public HostError(string message) : base(message)
    {
    }
}
