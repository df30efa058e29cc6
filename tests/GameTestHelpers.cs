using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player's side of the selection and gameplay tests: start the app, type host actions, read the screen.
/// </summary>
static class GameTestHelpers
{
    /// <summary>
    /// A fresh app start. The scenes the host leaves empty get one marker object named after them,
    /// so a test can tell which one was loaded.
    /// </summary>
    public static void Launch()
    {
        GameHost.Start();
        foreach (Scenes scene in new[] { Scenes.Splash, Scenes.MainMenu, Scenes.LevelSelection })
        {
            string name = scene + "Scene";
            SceneManager.RegisterScene(scene.ToString(), (int)scene, () => new GameObject(name));
        }
    }

    /// <summary>
    /// Runs host actions; fails on an action the host refuses and on any script exception. Returns the log.
    /// </summary>
    public static string Play(params string[] actions)
    {
        TextWriter output = Console.Out;
        TextWriter errors = Console.Error;
        StringWriter log = new StringWriter();
        StringWriter thrown = new StringWriter();
        Console.SetOut(log);
        Console.SetError(thrown);
        try
        {
            foreach (string action in actions)
            {
                GameHost.Run(action);
            }
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(errors);
        }
        Assert.DoesNotContain("error:", log.ToString());
        Assert.Equal(string.Empty, thrown.ToString());
        return log.ToString();
    }

    /// <summary>
    /// Launches, chooses the vehicle with Next and plays the level, as the level selection would pick
    /// it. setup runs on the built scene before its scripts start (the inspector's part).
    /// </summary>
    public static VALVOBEX_GameController EnterLevel(int level, int vehicle = 0, Action<VALVOBEX_GameController> setup = null)
    {
        Launch();
        GameManager.Instance.CurrentLevel = level;
        for (int i = 0; i < vehicle; i++)
        {
            Play("click NextBtn");
        }
        Play("click PlayBtn");
        VALVOBEX_GameController controller = UnityEngine.Object.FindObjectOfType<VALVOBEX_GameController>();
        if (setup != null)
        {
            setup(controller);
        }
        GameHost.Step();
        return controller;
    }

    /// <summary>
    /// Level 1 as the player plays it: park, paint; returns the log of the painting.
    /// </summary>
    public static string WinLevelOne()
    {
        Play("move Truck 0 0 30", "wait 3", "move Truck 20 0 30", "click PaintBtn");
        return Play("wait 14");
    }

    /// <summary>
    /// Level 3: both street lamps placed, then the win sequence up to the stars; returns the log.
    /// </summary>
    public static string WinLevelThree()
    {
        return Play("click LampBtn1", "wait 2.5", "click LampBtn2", "wait 10");
    }

    public static bool Shown(string path)
    {
        try
        {
            return GameHost.Find(path) != null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static string TextOf(string path)
    {
        return GameHost.Find(path).GetComponent<Text>().text;
    }

    public static bool Interactable(string path)
    {
        return GameHost.Find(path).GetComponent<Button>().interactable;
    }

    /// <summary>
    /// Interstitial impressions the ad statistics counted for a placement, over every network.
    /// </summary>
    public static int Impressions(int placement)
    {
        int count = 0;
        foreach (AdNetworkName network in Enum.GetValues(typeof(AdNetworkName)))
        {
            for (int failOver = 0; failOver < 2; failOver++)
            {
                count += PlayerPrefs.GetInt("Imp_AdNetworkType_" + (int)network + "_SceneType_" + placement + "_FO_" + failOver);
            }
        }
        return count;
    }
}
