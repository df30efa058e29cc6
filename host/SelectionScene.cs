/*
 * Builds the PlayerSelection scene in code: a VALVOBEX_PlayerSelection, a canvas with stat bars,
 * navigation, play, back, buy and rewarded-video buttons, and one inactive garage vehicle per
 * entry of the stat tables. The buy buttons and the rewarded video dialog are created before the
 * loop, so each vehicle can be handed its buy button and the selection can show the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The PlayerSelection scene: four vehicles (Vehicle_N needs N rewarded views), their prices, the
/// buy buttons and the rewarded video dialog.
/// </summary>
static class SelectionScene
{
    /// <summary>
    /// Parallel per-vehicle tables indexed like Players. The loop runs over Names, so every other
    /// table needs at least as many entries.
    /// </summary>
    static readonly string[] Names = { "Pickup Truck", "Dump Truck", "Cement Mixer", "Crane Truck" };
    static readonly float[] Cash = { 0, 5000, 10000, 20000 };
    static readonly float[] Speed = { 50, 60, 70, 85 };
    static readonly float[] Handling = { 60, 55, 65, 80 };
    static readonly float[] Acceleration = { 40, 55, 60, 75 };

    public static void Create()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        VALVOBEX_PlayerSelection selection = Obj("PlayerSelection").AddComponent<VALVOBEX_PlayerSelection>();
        selection.PreviousScene = Scenes.MainMenu;
        selection.NextScene = Scenes.GamePlay;

        Transform canvas = Obj("Canvas").transform;
        Label("Title", canvas, "SELECT YOUR VEHICLE");
        Selection_Elements ui = new Selection_Elements();
        ui.Speed_Bar = Obj("SpeedBar", canvas).AddComponent<Image>();
        ui.Handling_Bar = Obj("HandlingBar", canvas).AddComponent<Image>();
        ui.Acceleration_Bar = Obj("AccelerationBar", canvas).AddComponent<Image>();
        ui.InfoText = Label("InfoText", canvas, "");
        ui.PrevBtn = Btn("PrevBtn", canvas, selection.Previous).gameObject;
        ui.NextBtn = Btn("NextBtn", canvas, selection.Next).gameObject;
        ui.PlayBtn = Btn("PlayBtn", canvas, selection.PlayLevel);
        Btn("BackBtn", canvas, selection.BackBtn);
        selection.rewardedBtn = Btn("RewardedBtn", canvas, selection.showrewardedVideo).gameObject;
        // Index 0 is null because the first vehicle has no buy button; it also costs 0 cash and
        // needs 0 videos.
        GameObject[] buy =
        {
            null,
            Btn("BuyPlayer1", canvas, selection.BuyPlayer1).gameObject,
            Btn("Buyplayer2", canvas, selection.Buyplayer2).gameObject,
            Btn("BuyPlayer3", canvas, selection.BuyPlayer3).gameObject
        };

        GameObject dialog = Obj("RewardedVideoDialog", canvas, false);
        RewardedVideo rewarded = dialog.AddComponent<RewardedVideo>();
        Label("Message", dialog.transform, "Watch a video to unlock this vehicle");
        Btn("Watch", dialog.transform, rewarded.WatchVideo);
        Btn("Close", dialog.transform, rewarded.Close);
        selection.rewardedVideoDialog = dialog;

        // The loading screen starts active, unlike the rewarded dialog.
        ui.LoadingScreen = Obj("LoadingScreen", canvas);
        Label("LoadingText", ui.LoadingScreen.transform, "Loading...");
        ui.FillBar = Obj("FillBar", ui.LoadingScreen.transform).AddComponent<Slider>();
        selection.Selection_UI = ui;

        Transform garage = Obj("Garage").transform;
        selection.Players = new PlayerAttributes[Names.Length];
        for (int i = 0; i < Names.Length; i++)
        {
            GameObject vehicle = Obj("Vehicle_" + i, garage, false);
            Label("Name", vehicle.transform, Names[i]);
            PlayerAttributes attributes = new PlayerAttributes();
            attributes.PlayerObject = vehicle;
            attributes.buyBtn = buy[i];
            attributes.Speed = Speed[i];
            attributes.Handling = Handling[i];
            attributes.Acceleration = Acceleration[i];
            attributes.cashRequired = Cash[i];
            attributes.videoCountRequired = i == 0 ? 0 : 99;
            // For i = 2 this reads "Vehicle 2: 10000 cash or 2 videos", and for vehicle 1 the
            // singular "video" is used; vehicle 0 gets an empty string.
            attributes.Info = i == 0 ? "" : "Vehicle " + i + ": " + Cash[i] + " cash or " + i + (i == 1 ? " video" : " videos");
            selection.Players[i] = attributes;
        }
    }
}
