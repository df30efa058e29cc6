/*
 * Builds the GamePlay scene in code: the camera, the VALVOBEX_GameController with every object it
 * expects in its public and private fields, then the vehicles and the three Level_Data entries.
 * The builders share the controller and canvas through static fields, so the order inside Create
 * matters. The dialogs and HUD must exist before the levels, because level one puts its paint
 * controls on the HUD and level two hands its selection the rewarded video box. The players must
 * also exist before level one, which adds its Player to the first vehicle. Almost everything
 * starts inactive, so its scripts wake only when the game turns it on.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The GamePlay scene: the controller with every object it wires, and three levels (1: park and
/// paint a wall, 2: second player with LevelStart and a room to furnish, 3: two street lamps
/// against the clock).
/// </summary>
static class GamePlayScene
{
    /// <summary>
    /// Set by Create before any helper runs; every helper below writes into this controller and
    /// parents its UI under this canvas.
    /// </summary>
    static VALVOBEX_GameController gc;
    static Transform canvas;

    public static void Create()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        gc = Obj("GameController").AddComponent<VALVOBEX_GameController>();
        gc.PreviousScene = Scenes.MainMenu;
        gc.NextScene = Scenes.GamePlay;
        // Matches the three entries given to Levels at the end of Create.
        gc.PlayableLevels = 3;
        gc.DelayTime = 1;

        GameObject fader = Obj("Fader");
        CanvasGroup group = fader.AddComponent<CanvasGroup>();
        // The fade group starts fully transparent.
        group.alpha = 0;
        fader.AddComponent<Fader>().fadeGroup = group;

        GameObject sfx = Obj("SFXController");
        // The countdown sound sits inactive under the SFX root, while the background music loop
        // starts active.
        GameObject countDown = Obj("CountDown", sfx.transform, false);
        countDown.AddComponent<AudioSource>();
        GameObject music = Obj("BGMusic", sfx.transform);
        music.AddComponent<AudioSource>();
        gc.SFX_Elements = new SFX_Objects();
        gc.SFX_Elements.CountDown = countDown;
        gc.SFX_Elements.BGMusicLoops = new GameObject[] { music };
        gc.SFX_Elements.LevelCompleteSFX = new AudioClip();
        gc.SFX_Elements.LevelFailedSFX = new AudioClip();

        // Both extra cameras start inactive, so only Main Camera is live when the scene opens.
        gc.visitorCamera = Obj("VisitorCamera", null, false);
        gc.visitorCamera.AddComponent<Camera>();
        gc.rcc_Cam = Obj("RCCCamera", null, false);
        gc.rcc_Cam.AddComponent<RCC_Camera>();
        // The controller stays on the map canvas; interior levels only hide the map itself.
        GameObject mapCanvas = Obj("MapCanvas");
        mapCanvas.AddComponent<MapCanvasController>();
        gc.miniMap = Obj("MiniMap", mapCanvas.transform);

        // Four houses are created, all inactive, while the levels set only the flags house_1 to
        // house_3.
        gc.houses = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            gc.houses[i] = Obj("House_" + (i + 1), null, false);
        }

        canvas = Obj("Canvas").transform;
        CreateDialogues();
        CreateHud();
        CreateStartDialogue();

        // The order fixes the indexes: Truck is 0, the vehicle level one gives its Player
        // component, then PlayerCar 1, LampTruck 2 and SpareTruck 3.
        gc.Players = new GameObject[] { Vehicle("Truck"), Vehicle("PlayerCar"), Vehicle("LampTruck"), Vehicle("SpareTruck") };
        // The interior truck is kept apart from Players, in secondPlayer; level two supplies its
        // spawn point.
        gc.secondPlayer = Vehicle("InteriorTruck");
        gc.Levels = new Level_Data[] { LevelOne(), LevelTwo(), LevelThree() };
    }

    static void CreateDialogues()
    {
        // Every dialog is created inactive under the canvas and collected in this Game_Dialogues,
        // which is handed to the controller only at the end of the method.
        Game_Dialogues d = new Game_Dialogues();
        d.Timer = Obj("Timer", canvas, false);
        d.Timer_txt = Label("TimerText", d.Timer.transform, "");

        d.LevelComplete = Obj("LevelComplete", canvas, false);
        Label("Title", d.LevelComplete.transform, "LEVEL COMPLETE");
        // The two cash labels live inside LevelComplete, so they show only while that dialog is
        // active.
        gc.levelCash = Label("LevelCash", d.LevelComplete.transform, "");
        gc.TotalCash = Label("TotalCash", d.LevelComplete.transform, "");
        // Each button calls the controller method when clicked. Retry and MainMenu appear in
        // several dialogs, so a lookup by bare name becomes ambiguous once two of those dialogs
        // are open.
        Btn("Next", d.LevelComplete.transform, gc.NextLevel);
        Btn("Retry", d.LevelComplete.transform, gc.RetryLevel);
        Btn("MainMenu", d.LevelComplete.transform, gc.MainMenu);
        Btn("DoubleCash", d.LevelComplete.transform, gc.RewardedvideoDailog);

        d.FinalComplete = Obj("FinalComplete", canvas, false);
        Label("Title", d.FinalComplete.transform, "ALL LEVELS COMPLETE");
        Btn("Retry", d.FinalComplete.transform, gc.RetryLevel);
        Btn("MainMenu", d.FinalComplete.transform, gc.MainMenu);

        d.LevelFailed = Obj("LevelFailed", canvas, false);
        Label("Title", d.LevelFailed.transform, "LEVEL FAILED");
        Btn("Retry", d.LevelFailed.transform, gc.RetryLevel);
        Btn("MainMenu", d.LevelFailed.transform, gc.MainMenu);

        d.GameExit = Obj("GameExit", canvas, false);
        Label("Title", d.GameExit.transform, "Exit the game?");

        d.LoadingScreen = Obj("LoadingScreen", canvas, false);
        Label("Title", d.LoadingScreen.transform, "Loading...");

        GameObject pause = Obj("PauseMenu", canvas, false);
        d.PauseMenu = pause;
        Label("Title", pause.transform, "PAUSED");
        // Listeners run in the order they were added, so the pause menu hides before ResumeGame
        // runs.
        Btn("Resume", pause.transform, () => pause.SetActive(false), gc.ResumeGame);
        Btn("Retry", pause.transform, gc.RetryLevel);
        Btn("MainMenu", pause.transform, gc.MainMenu);

        d.HelpScreen = Obj("HelpScreen", canvas, false);
        Label("Title", d.HelpScreen.transform, "Follow the arrow to your next task.");

        gc.helpBox = Obj("HelpBox", canvas, false);
        Label("Title", gc.helpBox.transform, "Drive to the arrow, then use the task button.");
        Btn("CloseHelp", gc.helpBox.transform, gc.CancelHelpBox);

        gc.rewardedVideoBox = Obj("RewardedVideoBox", canvas, false);
        // The box's own RewardedVideo component supplies its Watch and Close handlers.
        RewardedVideo rewarded = gc.rewardedVideoBox.AddComponent<RewardedVideo>();
        Label("Message", gc.rewardedVideoBox.transform, "Watch a video for a reward");
        Btn("Watch", gc.rewardedVideoBox.transform, rewarded.WatchVideo);
        Btn("Close", gc.rewardedVideoBox.transform, rewarded.Close);

        Transform stars = Obj("Stars", canvas).transform;
        // Six inactive stars, written into the controller's private levelCompletionStars field by
        // reflection.
        GameObject[] starObjects = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            starObjects[i] = Obj("Star_" + (i + 1), stars, false);
            starObjects[i].AddComponent<Text>().text = "*";
            starObjects[i].AddComponent<CompletionStar>();
        }
        Set(gc, "levelCompletionStars", starObjects);

        // Unlike the other dialog texts, it is a direct child of the canvas and starts inactive
        // itself.
        d.InstructionText = Label("InstructionText", canvas, "", false);
        gc.Game_Elements = d;
    }

    static void CreateHud()
    {
        // The HUD and everything under it start hidden.
        gc.hud = Obj("HUD", canvas, false);
        Transform hud = gc.hud.transform;
        gc.levelText = Label("LevelText", hud, "");
        // The lambda reads gc.Game_Elements only when clicked, so it finds the pause menu
        // CreateDialogues built; the menu is shown before PauseGame runs.
        Btn("Pause", hud, () => gc.Game_Elements.PauseMenu.SetActive(true), gc.PauseGame);
        Btn("ResetPosition", hud, gc.ResetPosition);
        Btn("Help", hud, gc.HelpBoxAct);

        gc.rcc_Controls = Obj("RCCControls", canvas, false);
        gc.instructionBox = Obj("InstructionBox", canvas, false);
        GameObject panel = Obj("Panel", gc.instructionBox.transform);
        Label("Title", panel.transform, "MISSION");
        Label("Instruction", panel.transform, "");
        // Continue starts inactive and calls PlayerSpawning when clicked.
        Btn("Continue", gc.instructionBox.transform, false, gc.PlayerSpawning);

        gc.inGameInsBox = Obj("InGameInsBox", canvas, false);
        gc.inGameInstructions = Label("InGameInstruction", gc.inGameInsBox.transform, "");
        gc.interiorPatti = Obj("InteriorPatti", canvas, false);
        // Stored as its GameObject rather than as the Text component.
        gc.interiorObjectText = Label("InteriorObjectText", canvas, "", false).gameObject;
    }

    /// <summary>
    /// The call dialogue LevelStart plays. Children by index: 0 title, 1 and 2 portraits, 3 and 4
    /// speech boxes with their text as child 0, 5 continue, 6 item images.
    /// </summary>
    static void CreateStartDialogue()
    {
        gc.startInstructionDailog = Obj("StartDialog", canvas, false);
        Transform dialog = gc.startInstructionDailog.transform;
        Label("Title", dialog, "INCOMING CALL");
        // Children take their index from creation order, so adding or reordering a line here
        // shifts every index listed above.
        Obj("SenderImage", dialog, false).AddComponent<Image>();
        Obj("ReceiverImage", dialog, false).AddComponent<Image>();
        Label("SenderText", Obj("SenderSpeech", dialog, false).transform, "");
        Label("ReceiverText", Obj("ReceiverSpeech", dialog, false).transform, "");
        Btn("DialogContinue", dialog, false, gc.okBtnFunctionality);
        Transform items = Obj("ItemImages", dialog).transform;
        for (int i = 0; i < 3; i++)
        {
            // The three item slots stay active but with their Image components disabled; level two
            // supplies three sprites in objImages for them.
            Obj("ItemImage_" + i, items).AddComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// An inactive vehicle tagged Player, with the four bodies ChildActiavation picks from.
    /// </summary>
    static GameObject Vehicle(string name)
    {
        // Because the vehicle is inactive, neither the car controller nor ChildActiavation wakes
        // until the vehicle is turned on, and the car controller is also disabled on its own.
        GameObject vehicle = Obj(name, null, false);
        vehicle.tag = "Player";
        vehicle.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<RCC_CarControllerV3>().enabled = false;
        // The bodies are created before ChildActiavation is added, so all four exist when it first
        // runs.
        GameObject bodies = Obj("Bodies", vehicle.transform);
        for (int i = 0; i < 4; i++)
        {
            Obj("Body_" + i, bodies.transform, false);
        }
        bodies.AddComponent<ChildActiavation>();
        return vehicle;
    }

    static Level_Data Level(GameObject levelObject, float cash)
    {
        Level_Data data = new Level_Data();
        data.LevelObject = levelObject;
        // Level objects sit at the origin, so the spawn point is 5 units behind it and the reset
        // point 5 units ahead along z.
        data.SpawnPoint = At("SpawnPoint", levelObject.transform, 0, 0, -5).transform;
        data.resetPosition = At("ResetPoint", levelObject.transform, 0, 0, 5).transform;
        data.GiveReward = true;
        data.isTimeBased = true;
        data.endAnimationTime = 1;
        data.levelCash = cash;
        // GiveRewards reads band [level - 1], so every level carries three.
        data.RewardLevels = new Level_RewardBand[] { Band(0, 33, 100), Band(34, 66, 200), Band(67, 100, 300) };
        return data;
    }

    static Level_RewardBand Band(int min, int max, int amount)
    {
        Level_RewardBand band = new Level_RewardBand();
        band.MinTime = min;
        band.MaxTime = max;
        Level_Reward reward = new Level_Reward();
        // Each band carries a single cash reward.
        reward.RewardType = RewardType.Cash;
        reward.RewardAmount = amount;
        band.RewardInfo = new Level_Reward[] { reward };
        return band;
    }

    static Level_Objective Objective(GameObject finishPoint, string instruction)
    {
        Level_Objective objective = new Level_Objective();
        objective.FinishPoint = finishPoint;
        objective.Instruction = instruction;
        return objective;
    }

    /// <summary>
    /// Level 1: follow the arrows to the parking point, then paint the wall (2:00).
    /// </summary>
    static Level_Data LevelOne()
    {
        GameObject level = Obj("Level_1", null, false);
        Stats(level, 6, 2, "Drive to the parking point, then paint the wall.");
        Level_Data data = Level(level, 1000);
        data.house_1 = true;
        data.Minutes = 2;

        // The parking trigger is a 4-unit cube centred at (0,0,30), and ParkingPosition lies one
        // unit beyond that centre.
        GameObject parking = At("ParkingPoint", level.transform, 0, 0, 30);
        Trigger(parking, 4);
        ParkingPoint point = parking.AddComponent<ParkingPoint>();
        point.controller = gc;
        point.lastObj = true;
        point.ParkingPosition = At("ParkingSpot", level.transform, 0, 0, 31).transform;

        GameObject wall = At("PaintWall", level.transform, 20, 0, 30);
        Trigger(wall, 4);
        // The wall's audio source starts disabled.
        wall.AddComponent<AudioSource>().enabled = false;
        Painter painter = wall.AddComponent<Painter>();
        painter.paintingPos = At("PaintingPos", level.transform, 22, 0, 32).transform;
        // Both wall segments get a MeshRenderer each.
        painter.Wall = new GameObject[] { At("Wall_A", level.transform, 22, 0, 34), At("Wall_B", level.transform, 24, 0, 34) };
        foreach (GameObject go in painter.Wall)
        {
            go.AddComponent<MeshRenderer>();
        }
        painter.painterMan = At("PainterMan", level.transform, 25, 0, 25);
        painter.painterMan.AddComponent<Animator>();
        painter.changeMaterial = new Material();
        Transform hud = gc.hud.transform;
        // The paint slider and paint button are HUD children that start inactive; the joystick is
        // active itself but shows only once the HUD does.
        painter.wallPaintSlider = Obj("PaintSlider", hud, false);
        painter.wallPaintSlider.AddComponent<Slider>();
        painter.paintText = Label("PaintText", painter.wallPaintSlider.transform, "0  %");
        painter.paintBtn = Btn("PaintBtn", hud, false, painter.paintPaint).gameObject;
        painter.joyStick_BG = Obj("JoystickBG", hud);
        painter.joyStick_BG.AddComponent<Image>();
        painter.joystick = Obj("Joystick", painter.joyStick_BG.transform);
        painter.joystick.AddComponent<Image>();

        // The objective order matches the waypoints below: Waypoint_1 sits on the parking trigger
        // at (0,0,30) and Waypoint_2 on the wall at (20,0,30).
        data.Objectives = new Level_Objective[] { Objective(parking, "Park at the parking point"), Objective(wall, "Paint the wall") };

        // Only the first vehicle, Truck, gets a Player, and its arrow lists for other levels are
        // empty arrays rather than null.
        Player player = gc.Players[0].AddComponent<Player>();
        player.arrowPointing = new GameObject[] { At("Waypoint_1", level.transform, 0, 0, 30), At("Waypoint_2", level.transform, 20, 0, 30) };
        player.arrowPointingLevelSix = new GameObject[0];
        player.arrowPointingLevel3_2 = new GameObject[0];
        // The arrow is an inactive child of the truck, placed in Player's private arrow field by
        // reflection.
        GameObject arrow = Obj("Arrow", gc.Players[0].transform, false);
        arrow.AddComponent<DirectionalArrow>();
        Set(player, "arrow", arrow);
        return data;
    }

    /// <summary>
    /// Level 2: the client's call (LevelStart), a camera visit, a drive to the warehouse that
    /// hands over to the interior truck, then a room to furnish (3:00).
    /// </summary>
    static Level_Data LevelTwo()
    {
        GameObject level = Obj("Level_2", null, false);
        Stats(level, 5, 2, "Meet your client and furnish the new house.");
        Level_Data data = Level(level, 1500);
        data.house_2 = true;
        data.secondPlayer = true;
        data.interior = true;
        data.Minutes = 3;

        // The start object is a root object, not under Level_2, and starts inactive.
        GameObject startObject = Obj("LevelStart_2", null, false);
        LevelStart start = startObject.AddComponent<LevelStart>();
        start.controller = gc;
        start.duplicate = true;
        start.startAnimTime = 2;
        start.senderWords = "Hello! I just bought a house. Can you furnish it?";
        start.receiverWords = "Of course. Here is your budget.";
        start.senderSprite = new Sprite();
        start.receiverSprite = new Sprite();
        start.ins = "A client is calling";
        start.levelInstruction = "A client needs a furnished house. Take the call.";
        start.budgetAmount = 5000;
        // The two camera points pair by index with the two texts in camPointsText: first the house
        // at (100,5,-10), then the warehouse at (0,5,30).
        start.camMovePoints = new Transform[] { At("CamPoint_House", startObject.transform, 100, 5, -10).transform, At("CamPoint_Warehouse", startObject.transform, 0, 5, 30).transform };
        start.camPointsText = new string[] { "This is the client's house", "Pick up the interior at the warehouse" };
        // Three sprites, one for each of the three disabled item slots in the start dialog.
        start.objImages = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };
        start.budget = Obj("BudgetBox", canvas, false);
        Label("BudgetText", start.budget.transform, "");
        start.totalCash = Obj("CashBox", canvas, false);
        Label("CashText", start.totalCash.transform, "");
        // The animation holder is active, while its three captions start inactive.
        start.startAnimation = Obj("StartAnimation", canvas);
        Label("Intro", start.startAnimation.transform, "The client arrives", false);
        Label("Arrival", start.startAnimation.transform, "The truck arrives", false);
        Label("Loading", start.startAnimation.transform, "Loading the interior onto the truck...", false);
        // One slot per level; only the second, this level's, holds a start object.
        gc.levelStartObj = new GameObject[] { null, startObject, null };
        gc.secondPlayerSpawnPoint = At("SecondPlayerSpawn", level.transform, 60, 0, 40).transform;

        // The warehouse trigger sits at (0,0,40) with its dock two units further on. lastObj is
        // false here, unlike level one's parking point, and l_Start links it to this level's call.
        GameObject warehouse = At("Warehouse", level.transform, 0, 0, 40);
        Trigger(warehouse, 4);
        ParkingPoint point = warehouse.AddComponent<ParkingPoint>();
        point.controller = gc;
        point.l_Start = start;
        point.lastObj = false;
        point.clientWords = "Here is the furniture you ordered.";
        point.contractorWords = "Thanks, the truck will take it to the house.";
        point.clientSprite = new Sprite();
        point.contractorSprite = new Sprite();
        point.animationTime = 1;
        point.ParkingPosition = At("WarehouseDock", level.transform, 0, 0, 42).transform;

        GameObject room = At("InteriorRoom", level.transform, 100, 0, 0);
        InteriorSelection selection = room.AddComponent<InteriorSelection>();
        selection.interiorText = "Choose the furniture for the living room";
        selection.rewardText = "Well done! The room is furnished.";
        selection.rewardedVideoDialog = gc.rewardedVideoBox;
        string[] items = { "Sofa", "Table", "Lamp", "Bookshelf", "Piano", "Fireplace" };
        // Three parallel arrays share one index: item i is placed inactive at x = 100 + i, with
        // button Item_i and sprite i. Piano, index 4, therefore sits at (104,0,2) and belongs to
        // Item_4.
        Transform roomParent = At("Room1", room.transform, 100, 0, 2).transform;
        Transform buttons = Obj("ItemButtons", room.transform).transform;
        selection.interiorObjects = new GameObject[items.Length];
        selection.selctionBtns = new GameObject[items.Length];
        selection.objSprite = new Sprite[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            selection.interiorObjects[i] = At(items[i], roomParent, 100 + i, 0, 2, false);
            selection.interiorObjects[i].AddComponent<InteriorEffect>();
            selection.selctionBtns[i] = Obj("Item_" + i, buttons);
            selection.selctionBtns[i].AddComponent<Image>();
            selection.selctionBtns[i].AddComponent<Button>();
            selection.objSprite[i] = new Sprite();
        }
        // Its Start wires the done button.
        selection.doneBtn = Obj("DoneBtn", room.transform, false);
        selection.doneBtn.AddComponent<Button>();
        // The joy effect sits at Room1's position, and its transform is reused as effectPos.
        selection.joy = At("Joy", room.transform, 100, 0, 2);
        selection.joy.AddComponent<ParticleSystem>();
        selection.effectPos = selection.joy.transform;

        data.Objectives = new Level_Objective[] { Objective(warehouse, "Go to the warehouse"), Objective(room, "Furnish the living room") };
        return data;
    }

    /// <summary>
    /// Level 3: two street lamps, each placed with its own lamp button, within 0:40.
    /// </summary>
    static Level_Data LevelThree()
    {
        GameObject level = Obj("Level_3", null, false);
        Stats(level, 6, 2, "Place two street lamps before the time runs out.");
        Level_Data data = Level(level, 2000);
        data.house_3 = true;
        data.Seconds = 40;
        data.Objectives = new Level_Objective[2];
        // n runs from 1 to 2, so names end in 1 and 2 while the objectives fill indexes 0 and 1.
        // Spot n lies at x = 10n, z 20, and its street lamp is created inactive two units further
        // along z: LampSpot_2 at (20,0,20), StreetLamp_2 at (20,0,22).
        for (int n = 1; n <= 2; n++)
        {
            GameObject spot = At("LampSpot_" + n, level.transform, 10 * n, 0, 20);
            // The component is added before the button because its LampPlacement is the button's
            // listener. Its private fields are then filled by reflection, each array holding one
            // truck lamp, one inactive parking point and one street lamp.
            Level6 lamps = spot.AddComponent<Level6>();
            Set(lamps, "lampBtn", Btn("LampBtn" + n, spot.transform, lamps.LampPlacement));
            GameObject rack = Obj("TruckLampRack_" + n, spot.transform);
            Set(lamps, "truckLampParent", rack);
            Set(lamps, "truckLamp", new GameObject[] { Obj("TruckLamp_" + n, rack.transform) });
            Set(lamps, "parkingPoints", new GameObject[] { Obj("LampParking_" + n, spot.transform, false) });
            Set(lamps, "streetLamps", new GameObject[] { At("StreetLamp_" + n, level.transform, 10 * n, 0, 22, false) });
            data.Objectives[n - 1] = Objective(spot, "Place street lamp " + n);
        }
        return data;
    }
}
