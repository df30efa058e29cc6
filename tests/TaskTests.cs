/*
 * Tests the level tasks in two ways. The Job tests for levels 1–3 run the host's whole game
 * through PlayLevel and look into the active level object with InLevel. The others build a small
 * scene from TaskScene helpers, usually with a Controller whose Reported count gives the number of
 * TaskComplete calls. Frames advance in fixed 1/30 s steps. Move teleports an object and then
 * steps once, so trigger and collision enters fire in that frame. Many asserts bracket a timed
 * event between two waits, so they depend on the scripts' exact delays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TaskScene;

/// <summary>
/// Level tasks (jobs 11-28): one test per job through the game's own scripts, then the rules
/// those tasks rest on.
/// </summary>
public class TaskTests : TestBase
{
    /// <summary>
    /// One frame of 1/30 s, the step size every timing below is measured in.
    /// </summary>
    static void Step()
    {
        Wait(1f / 30f);
    }

    /// <summary>
    /// Steps right after teleporting, so the physics contacts of the new position are handled
    /// before the next assertion.
    /// </summary>
    static void Move(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        Step();
    }

    /// <summary>
    /// Checks activeSelf, so a child under an inactive parent still counts as on. With no objects
    /// passed, On and Off both return true.
    /// </summary>
    static bool On(params GameObject[] objects)
    {
        return objects.All(o => o.activeSelf);
    }

    static bool Off(params GameObject[] objects)
    {
        return objects.All(o => !o.activeSelf);
    }

    static GameObject Kid(Component parent, int index)
    {
        return parent.transform.GetChild(index).gameObject;
    }

    /// <summary>The host's game from the vehicle selection through the level's continue button.</summary>
    static VALVOBEX_GameController PlayLevel(int level)
    {
        // The 3 s wait outlasts the roughly 2 s before the instruction's continue button appears,
        // so the click finds it.
        GameHost.Start();
        GameManager.Instance.CurrentLevel = level;
        GameHost.Run("click PlayBtn");
        GameHost.Wait(3);
        GameHost.Run("click Continue");
        return Object.FindObjectOfType<VALVOBEX_GameController>();
    }

    static GameObject InLevel(VALVOBEX_GameController gc, string name)
    {
        // CurrentLevel is 1-based while Levels is zero-based. Child also finds inactive objects,
        // so hidden waypoints can be checked.
        return Child(gc.Levels[GameManager.Instance.CurrentLevel - 1].LevelObject, name);
    }

    [Fact]
    public void Job11_ArrowsLeadToTheParkingPointWhichParksTheTruckAndShowsTheWall()
    {
        VALVOBEX_GameController gc = PlayLevel(1);
        GameObject truck = GameHost.Find("Truck");
        // The cone sits on the truck's later path at x = 40, with a trigger box and Detection, to
        // check that driving into it hides it.
        GameObject cone = Box(At("Cone", 40, 0, 0), 2, true);
        cone.AddComponent<Detection>();
        GameObject arrow = Child(truck, "Arrow");
        Step();
        Assert.True(On(arrow, InLevel(gc, "Waypoint_1")) && Off(InLevel(gc, "Waypoint_2")));
        // Reaching the parking area switches the waypoints: the first is hidden and the second
        // shown, while the arrow stays on.
        GameHost.Run("move Truck 0 0 30");
        Assert.True(Off(InLevel(gc, "Waypoint_1")) && On(InLevel(gc, "Waypoint_2"), arrow));
        GameHost.Wait(3);
        // After the 3 s parking sequence the truck sits at z = 31, not at the z = 30 it was moved
        // to, and has been made kinematic.
        Assert.Equal(new Vector3(0, 0, 31), truck.transform.position);
        Assert.True(truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Off(InLevel(gc, "ParkingPoint")) && On(InLevel(gc, "PaintWall")));
        Assert.Equal(1, GameManager.Instance.Objectives);
        // The arrow now points mostly along +x, toward the next finish point.
        Assert.True(arrow.transform.forward.x > 0.9f);
        GameHost.Run("move Truck 40 0 0");
        Assert.True(Off(cone));
    }

    [Fact]
    public void Job12_PainterPaintsTheWallBehindTheFadeAndReports()
    {
        VALVOBEX_GameController gc = PlayLevel(1);
        GameHost.Run("move Truck 0 0 30");
        GameHost.Wait(3);
        Painter painter = InLevel(gc, "PaintWall").GetComponent<Painter>();
        Animator man = painter.painterMan.GetComponent<Animator>();
        GameHost.Run("move Truck 20 0 30");
        // While the truck is inside the wall's zone, the paint button shows and the wall's own
        // renderer is hidden. Leaving the zone reverses both.
        Assert.True(On(painter.paintBtn) && !painter.GetComponent<MeshRenderer>().enabled);
        GameHost.Run("move Truck 0 0 0");
        Assert.True(Off(painter.paintBtn) && painter.GetComponent<MeshRenderer>().enabled);
        GameHost.Run("move Truck 20 0 30");
        GameHost.Run("click PaintBtn");
        // 2.1 s after the click the painter stands at paintingPos with its Paint flag and sound
        // on, and both the paint button and the joystick image are hidden.
        GameHost.Wait(2.1f);
        Assert.True(Off(painter.paintBtn) && !painter.joystick.GetComponent<Image>().enabled);
        Assert.Equal(painter.paintingPos.position, painter.painterMan.transform.position);
        Assert.True(AnimatorBool(man, "Paint") && painter.GetComponent<AudioSource>().enabled);
        // Five seconds later every wall piece has the new material. The text reads "33  %" with
        // two spaces, the slider is at 1, and painting has stopped; five more seconds bring the
        // complete screen.
        GameHost.Wait(5);
        Assert.All(painter.Wall, w => Assert.Same(painter.changeMaterial, w.GetComponent<MeshRenderer>().material));
        Assert.Equal("33  %", painter.paintText.text);
        Assert.Equal(1, painter.wallPaintSlider.GetComponent<Slider>().value);
        Assert.False(AnimatorBool(man, "Paint"));
        GameHost.Wait(5);
        Assert.True(On(gc.Game_Elements.LevelComplete));
    }

    [Fact]
    public void Job14_HandOverAtTheWarehouseThenFurnishTheRoom()
    {
        VALVOBEX_GameController gc = PlayLevel(2);
        // 12 s for the phone call, then 5 s for the camera tour, before the car can drive to the
        // warehouse.
        GameHost.Wait(12);
        GameHost.Run("click DialogContinue");
        GameHost.Wait(5);
        float cash = SaveData.Instance.Cash;
        GameHost.Run("move PlayerCar 0 0 40");
        GameHost.Wait(25);
        // After the 25 s hand-over at the warehouse, saved cash is 5000 lower and the controller's
        // main player is the second vehicle.
        Assert.Equal(cash - 5000, SaveData.Instance.Cash);
        Assert.Same(gc.secondPlayer, gc.PlayerMain);
        Assert.True(On(InLevel(gc, "InteriorRoom"), gc.rcc_Controls));
        Text text = gc.interiorObjectText.GetComponent<Text>();
        Assert.Equal("Choose the furniture for the living room", text.text);

        GameHost.Run("click Item_0");
        GameObject sofa = InLevel(gc, "Sofa");
        Vector3 scale = sofa.transform.localScale;
        // The sofa starts shrunk (a volume below 0.5) and has grown to full scale within a second.
        Assert.True(On(sofa, InLevel(gc, "DoneBtn")) && scale.x * scale.y * scale.z < 0.5f);
        GameHost.Wait(1);
        Assert.Equal(Vector3.one, sofa.transform.localScale);
        GameHost.Run("click Item_3");
        // Item 3 is locked, so the first click opens the video box while the sofa stays.
        Assert.True(On(sofa, gc.rewardedVideoBox));
        GameHost.Run("click Close");
        GameHost.Run("click Item_3");
        GameHost.Run("click Watch");
        GameHost.Wait(1);
        Assert.True(Off(gc.rewardedVideoBox));
        // The watched video is stored under a key built from level, room and item. The next click
        // then shows the bookshelf in place of the sofa, since one item per room is shown.
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Room1Item3"));
        GameHost.Run("click Item_3");
        Assert.True(On(InLevel(gc, "Bookshelf")) && Off(sofa));
        GameHost.Run("click DoneBtn");
        Assert.True(Off(InLevel(gc, "Item_0")));
        Assert.Equal("Well done! The room is furnished.", text.text);
        GameHost.Wait(5);
        Assert.True(On(gc.Game_Elements.LevelComplete));
        cash = SaveData.Instance.Cash;
        GameHost.Run("click DoubleCash");
        GameHost.Run("click Watch");
        GameHost.Wait(1);
        // DoubleCash doubles the saved cash as it stood at the complete screen.
        Assert.Equal(cash * 2, SaveData.Instance.Cash);
    }

    [Fact]
    public void Job17_EachLampButtonPlacesItsStreetLampAndTheLastWins()
    {
        VALVOBEX_GameController gc = PlayLevel(3);
        Assert.True(On(InLevel(gc, "LampParking_1"), InLevel(gc, "TruckLamp_1")));
        GameHost.Run("click LampBtn1");
        // Each lamp button hides itself when clicked; 2 s later its street lamp stands, and the
        // next lamp spot appears.
        Assert.True(Off(InLevel(gc, "LampBtn1")));
        GameHost.Wait(2);
        Assert.True(On(InLevel(gc, "StreetLamp_1"), InLevel(gc, "LampSpot_2")));
        Assert.True(Off(InLevel(gc, "LampParking_1"), InLevel(gc, "TruckLamp_1"), InLevel(gc, "LampSpot_1")));
        GameHost.Run("click LampBtn2");
        GameHost.Wait(2);
        Assert.True(On(InLevel(gc, "StreetLamp_2")));
        GameHost.Wait(4);
        Assert.True(On(gc.Game_Elements.FinalComplete));
    }

    /// <summary>
    /// Builds the tiler scene: a controller, a Counter, the tiler trigger, and the given number of
    /// solid tiles tagged Texture. The tiles are spaced 2 units apart along z from z = 10, each
    /// with an active Grime child.
    /// </summary>
    static FloorTexture Tiler(int tiles)
    {
        Controller();
        Obj("Counter").AddComponent<Counter>();
        FloorTexture floor = Box(Obj("Tiler"), 1, true).AddComponent<FloorTexture>();
        floor.changeMaterial = new Material();
        floor.textureCount = Obj("TileBar", false);
        floor.textureCount.AddComponent<Slider>();
        floor.percentage = Obj("Percent").AddComponent<Text>();
        for (int i = 0; i < tiles; i++)
        {
            Obj("Grime", true, Box(At("Tile_" + i, 0, 0, 10 + 2 * i, "Texture"), 1, false));
        }
        Step();
        return floor;
    }

    [Fact]
    public void Job13_TheTilerCoversTwentySixTilesThenTheCounterReports()
    {
        // Each tile is followed by 0.6 s, longer than the half-second skip window, so all 26
        // count. The Counter reports once, at the last tile, and at tile 13 the text reads 50
        // percent (13 of 26).
        FloorTexture floor = Tiler(26);
        for (int i = 0; i < 26; i++)
        {
            Move(floor.gameObject, 0, 0, 10 + 2 * i);
            Wait(0.6f);
            Assert.Equal(i == 25 ? 1 : 0, Reported);
            if (i == 12)
            {
                Assert.Equal("50  %", floor.percentage.text);
            }
        }
        Assert.Equal("100  %", floor.percentage.text);
        Assert.Equal(26, floor.textureCount.GetComponent<Slider>().value);
        GameObject tile = GameObject.Find("Tile_25");
        // A counted tile hides its grime, disables its collider and takes the new material, so it
        // cannot be counted twice.
        Assert.True(Off(Kid(tile.transform, 0)) && !tile.GetComponent<BoxCollider>().enabled);
        Assert.Same(floor.changeMaterial, tile.GetComponent<MeshRenderer>().material);
    }

    /// <summary>The carrier (tagged Pipe) with one child per load: rod, wood, steel fence, wood fence.</summary>
    static Pipe Carrier()
    {
        GameObject carrier = Box(At("Carrier", 0, 0, 0, "Pipe"), 1, true);
        Children(carrier, "Load", 4, false);
        return carrier.AddComponent<Pipe>();
    }

    /// <summary>A pickup marker under its stack, as the carrier meets it.</summary>
    static GameObject Load(string tag, float z)
    {
        // The marker is parented to a stack object, so a pickup that hides the whole stack can be
        // checked through the marker's parent.
        GameObject marker = Box(At(tag, 0, 0, z, tag), 1, false);
        marker.transform.SetParent(At(tag + "Stack", 0, 0, z).transform, true);
        return marker;
    }

    [Fact]
    public void Job15_ARodPickedUpIsLaidAsTheNextPipeOfTheFootPath()
    {
        Controller();
        Pipe carrier = Carrier();
        GameObject rods = Load("rodPick", 10).transform.parent.gameObject;
        FootPathActivation path = Box(At("RodDrop", 0, 0, 20, "rodDrop"), 1, false).AddComponent<FootPathActivation>();
        path.drop = true;
        path.pipes = Children(Obj("FootPath"), "Pipe", 3, false);
        Step();
        // Touching the rod marker shows the carrier's first load child (the rod), hides the rod
        // stack, and reports once.
        Move(carrier.gameObject, 0, 0, 10);
        Assert.True(On(Kid(carrier, 0)) && Off(rods));
        Assert.Equal(1, Reported);
        Move(carrier.gameObject, 0, 0, 20);
        // The drop zone lays only the first pipe of the path and saves the next index, 1, under
        // f_Drop.
        Assert.True(Off(Kid(carrier, 0), path.pipes[1]) && On(path.pipes[0]));
        Assert.Equal(1, PlayerPrefs.GetInt("f_Drop"));
    }

    [Fact]
    public void Job16_TheNobBuildsTheFenceChildByChildWithControlsHidden()
    {
        VALVOBEX_GameController gc = Controller();
        gc.PlayerMain = Obj("Truck");
        Rigidbody body = gc.PlayerMain.AddComponent<Rigidbody>();
        FenceActivation fence = Box(At("FenceZone", 0, 0, 10), 2, true).AddComponent<FenceActivation>();
        fence.fence = Obj("Steel");
        GameObject[] panels = Children(fence.fence, "Panel", 3, false);
        fence.controls = new GameObject[] { Obj("Controls") };
        GameObject nob = Box(At("Nob", 0, 0, 0, "Nob"), 1, false);
        Step();
        Move(nob, 0, 0, 10);
        // Touching the zone with the Nob-tagged object hides the controls and the zone's renderer,
        // and freezes the truck.
        Assert.True(Off(fence.controls) && !fence.GetComponent<MeshRenderer>().enabled && body.isKinematic);
        Wait(0.7f);
        // The panels appear one at a time: by 0.7 s the second is on but not the third, and
        // nothing has been reported.
        Assert.True(On(panels[1]) && Off(panels[2]));
        Assert.Equal(0, Reported);
        Wait(1);
        // By 1.7 s the last panel is on, and controls and physics are restored, with a single
        // report.
        Assert.True(On(panels[2]) && On(fence.controls) && !body.isKinematic);
        Assert.Equal(1, Reported);
    }

    [Fact]
    public void Job18_TwoConcreteTrucksUnloadInTurnThenTheRoadMakerComes()
    {
        Controller();
        VehicleCamera cam = Obj("VehicleCamera").AddComponent<VehicleCamera>();
        Button unload = Obj("UnloadBtn", false).AddComponent<Button>();
        GameObject[] trucks = { Obj("Truck_0"), Obj("Truck_1", false) };
        Animator[] anims = trucks.Select(t => t.AddComponent<Animator>()).ToArray();
        GameObject[] loads = Children(Obj("Loads"), "Load", 2, false);
        GameObject[] unloads = Children(Obj("Unloads"), "Unload", 2, true);
        GameObject[] parking = Children(Obj("Parking"), "Parking", 2, false);
        GameObject[] arrows = Children(Obj("Arrows"), "Arrow", 2, true);
        GameObject roadMaker = Obj("RoadMaker", false);
        GameObject sound = Obj("ConcreteSound");
        sound.AddComponent<AudioSource>();
        Level2[] spots = new Level2[2];
        for (int i = 0; i < 2; i++)
        {
            // Both spots share the same arrays, so one spot's unload sequence changes what the
            // other sees.
            anims[i].enabled = false;
            Level2 spot = spots[i] = Box(At("UnloadSpot_" + i, 0, 0, 10 + 10 * i), 2, true).AddComponent<Level2>();
            Set(spot, "animatorButton", unload);
            Set(spot, "truckOneAnim", anims);
            Set(spot, "concreteSound", sound);
            spot.trucks = trucks;
            spot.roadMaker = roadMaker;
            spot.concreteLoad = loads;
            spot.concreteUnload = unloads;
            spot.parkingArea = parking;
            spot.arrowPointingParent = arrows;
        }
        // Only the first spot's UnloadTruck listens to the button. The second truck still unloads
        // after the second click below, while the mixer stands in the second spot.
        unload.onClick.AddListener(spots[0].UnloadTruck);
        GameObject mixer = Box(At("Mixer", 0, 0, 0, "Player"), 1, false);
        Step();
        Assert.True(On(loads[0], parking[0], arrows[0]) && Off(arrows[1], parking[1]));
        Move(mixer, 0, 0, 10);
        Click(unload.gameObject);
        Assert.True(Off(unload.gameObject) && anims[0].enabled);
        // Unloading pulls the vehicle camera out to a distance of 20.
        Assert.Equal(20f, cam.distance);
        Wait(3.1f);
        // The concrete sound starts, and the load begins to shrink, within 3.1 s of the click.
        Assert.True(sound.GetComponent<AudioSource>().isPlaying && loads[0].transform.localScale.x < 1);
        Wait(7);
        Assert.Equal(Vector3.zero, loads[0].transform.localScale);
        // By about 10 s the load has shrunk to zero and the unload pile has grown to (0.88, 0.41,
        // 1.3). The first truck, its parking and its arrow are hidden, and those of the second are
        // shown.
        Assert.True((new Vector3(0.88f, 0.41f, 1.3f) - unloads[0].transform.localScale).sqrMagnitude < 1e-6f);
        Assert.True(Off(trucks[0], parking[0], arrows[0]) && On(trucks[1], parking[1], arrows[1]));
        Assert.Equal(0, Reported);
        Move(mixer, 0, 0, 20);
        Click(unload.gameObject);
        Assert.True(anims[1].enabled);
        Wait(10.2f);
        // Only the second truck's unload reports. The road maker then appears and both trucks are
        // hidden.
        Assert.Equal(1, Reported);
        Assert.True(Off(trucks) && On(roadMaker));
    }

    /// <summary>A roller tagged Player, carrying the Player arrow and CollideWithRoadPatch.</summary>
    static GameObject Roller(GameObject patches, GameObject lastParking, Material rolled)
    {
        GameObject roller = Box(Obj("Roller", false), 1, false);
        roller.tag = "Player";
        Player player = roller.AddComponent<Player>();
        player.arrowPointing = new GameObject[] { Obj("Waypoint") };
        // The level-six and level 3_2 routes are left empty so that only the default waypoint
        // route is used.
        player.arrowPointingLevelSix = player.arrowPointingLevel3_2 = new GameObject[0];
        Set(player, "arrow", Obj("Arrow", false, roller));
        CollideWithRoadPatch road = roller.AddComponent<CollideWithRoadPatch>();
        Set(road, "patchParent", patches);
        Set(road, "newRoadMaterial", rolled);
        Set(road, "lastParkingPoint", lastParking);
        // Activating only after every field is set means the scripts first run with a complete
        // setup.
        roller.SetActive(true);
        return roller;
    }

    static GameObject Patch(GameObject patches, string tag, float z)
    {
        GameObject patch = Box(At(tag + "Patch", 0, 0, z, tag), 1, true);
        patch.transform.SetParent(patches.transform, true);
        return patch;
    }

    /// <summary>
    /// Leaving to z = -10 after each visit makes the next visit a fresh trigger enter.
    /// </summary>
    static void PassOver(GameObject vehicle, float z)
    {
        Move(vehicle, 0, 0, z);
        Move(vehicle, 0, 0, -10);
    }

    [Fact]
    public void Job19_PatchesAreReplacedWateredAndRolledUntilTheLastParkingShows()
    {
        Controller();
        GameObject patches = Obj("Patches");
        GameObject tar = Patch(patches, "Tar", 10);
        GameObject paint = Patch(patches, "PaintRoad", 20);
        GameObject last = Obj("LastParking", false);
        Material rolled = new Material();
        GameObject roller = Roller(patches, last, rolled);
        PatchReplacement patch = Box(At("OldPatch", 10, 0, 0), 2, true).AddComponent<PatchReplacement>();
        patch.existingPatch = Obj("Cracked");
        patch.replacingPatch = Obj("NewPatch", false);
        patch.stones = Obj("Stones");
        patch.missionCompletionMaxValue = 8;
        patch.missionCompletionBar = Obj("PatchBar").AddComponent<Slider>();
        ContructionArea area = Box(At("Site", 20, 0, 0), 2, true).AddComponent<ContructionArea>();
        area.waterSplitter = Obj("Sprinkler", false);
        Set(area, "waterSprlinkerBtn", Obj("SprinklerBtn").AddComponent<Button>());
        Step();
        Move(roller, 10, 0, 0);
        // Driving onto the old patch swaps cracked for new, hides the stones, fills the bar to 1
        // of 8 and reports once.
        Assert.True(Off(patch.existingPatch, patch.stones) && On(patch.replacingPatch));
        Assert.Equal(1, patch.missionCompletionBar.value);
        Assert.Equal(1, Reported);
        Move(roller, 20, 0, 0);
        Step();
        // The construction site allows watering and shows the sprinkler; leaving the site hides
        // the sprinkler.
        Assert.True(GameManager.Instance.canWater && On(area.waterSplitter));
        Move(roller, 30, 0, 0);
        Assert.True(Off(area.waterSplitter));
        PassOver(roller, 10);
        Assert.Same(rolled, tar.GetComponent<MeshRenderer>().material);
        // A rolled patch takes the new material and loses its collider, so passing over it again
        // does nothing.
        Assert.Null(tar.GetComponent<BoxCollider>());
        GameObject arrow = Child(roller, "Arrow");
        // The arrow is hidden here so the next step can show that the last patch turns it back on.
        arrow.SetActive(false);
        Assert.True(Off(last));
        PassOver(roller, 20);
        // The painted-road patch is rolled by hiding its renderer. Once every patch is done, the
        // arrow and the last parking point show.
        Assert.False(paint.GetComponent<MeshRenderer>().enabled);
        Assert.True(On(arrow, last));
    }

    [Fact]
    public void Job20_TappingASlabsPasteMarkMovesThatSlabToItsPlace()
    {
        Controller();
        Fader();
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<MoveManager>();
        MoveObject mover = Obj("Mover").AddComponent<MoveObject>();
        mover.currentObject = Obj("Slabs").transform;
        Children(mover.currentObject.gameObject, "Slab", 2, true)[1].transform.position = new Vector3(5, 0, 20);
        mover.desinatedPos = Obj("Placed").transform;
        Children(mover.desinatedPos.gameObject, "Placed", 2, false);
        mover.animatedObj = At("SlabLift", 100, 0, 0);
        // Each Paste mark is named after the slab it moves: tapping mark "1" moves slab 1.
        GameObject paste = Box(At("1", 5, 0, 10, "Paste"), 1, false);
        Box(At("0", 0, 0, 10, "Paste"), 1, false);
        Step();
        Input.Tap(new Vector3(5, 0, 0));
        Step();
        Assert.True(Off(paste, Kid(mover.currentObject, 1)) && On(Kid(mover.currentObject, 0)));
        GameObject lift = GameObject.Find("SlabLift(Clone)");
        // The tap hides the mark and slab 1 and spawns a copy of the lift at slab 1's position,
        // (5, 0, 20).
        Assert.Equal(new Vector3(5, 0, 20), lift.transform.position);
        Wait(1);
        // The second slab's tap while the first still moves.
        Input.Tap(new Vector3(0, 0, 0));
        Step();
        Wait(1.9f);
        // By 2.9 s the first lift copy is destroyed and Placed_1 shown, while Placed_0, from the
        // second tap, is not yet shown.
        Assert.True(lift == null);
        Assert.True(On(Kid(mover.desinatedPos, 1)) && Off(Kid(mover.desinatedPos, 0)));
        Assert.Equal(0, Reported);
        Wait(1);
        // The report comes between 2.9 and 3.9 s. The second slab's lift is gone and Placed_0
        // shown by 4.9 s.
        Assert.Equal(1, Reported);
        Wait(1);
        Assert.True(GameObject.Find("SlabLift(Clone)") == null && On(Kid(mover.desinatedPos, 0)));
    }

    [Fact]
    public void Job21_TheBucketDigsDirtFromThePileAndDropsItOnTheHeap()
    {
        Controller();
        CanvasGroup ui = Obj("PlayerCanvas").AddComponent<CanvasGroup>();
        ui.gameObject.AddComponent<PlayerCanvas>().playerUICanvasGroup = ui;
        GameObject machine = Obj("Excavator", false);
        Rigidbody body = machine.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.velocity = new Vector3(0, 0, 3);
        InputHandler input = machine.AddComponent<InputHandler>();
        RearBucket bucket = Box(Obj("Bucket", false, machine), 1, false).AddComponent<RearBucket>();
        Animator anim = bucket.rearArrowAnim = bucket.gameObject.AddComponent<Animator>();
        anim.enabled = false;
        bucket.DirtPile = Obj("Dirt", false, bucket.gameObject);
        bucket.dirt = Obj("DirtFx", true, bucket.gameObject).AddComponent<ParticleSystem>();
        input.rearMachines = new RearMachine[] { bucket };
        machine.SetActive(true);
        ExcavateDirtPile pile = Box(At("Pile", 0, 0, 10), 2, true).AddComponent<ExcavateDirtPile>();
        ExcavateDirtPile heap = Box(At("DropSite", 0, 0, 20), 2, true).AddComponent<ExcavateDirtPile>();
        heap.pileType = ExcavateType.drop;
        heap.dropPile = Obj("Heap", false);
        Step();
        // A collider that is no bucket reports nothing.
        Move(Box(At("Stone", 0, 0, 0), 1, false).AddComponent<Rigidbody>().gameObject, 0, 0, 10);
        // A plain rigidbody entering the pile reports nothing.
        Assert.Equal(0, Reported);
        input.ChangeRearMachine(0);
        Assert.True(On(bucket.gameObject) && bucket.isActive);
        Move(machine, 0, 0, 10);
        Assert.Equal(Vector3.zero, body.velocity);
        // Reaching the pile with the bucket active stops the machine, starts the bucket's arrow
        // animation, marks the bucket as picked, locks the player UI and reports.
        Assert.True(anim.enabled && bucket.picked && !ui.interactable);
        Assert.Equal(1, Reported);
        Wait(1.2f);
        // After 1.2 s the dirt shows in the bucket, the animation stops, the UI unlocks, and the
        // pile counts one pick.
        Assert.True(On(bucket.DirtPile) && !anim.enabled && ui.interactable);
        Assert.Equal(1, pile.pickedPile);
        Move(machine, 0, 0, 20);
        Assert.True(bucket.dirt.isPlaying && !bucket.picked);
        Assert.Equal(2, Reported);
        Wait(1.2f);
        Assert.True(On(heap.dropPile) && Off(bucket.DirtPile));
        // At the drop site the dust plays and the bucket is no longer picked. 1.2 s later the heap
        // shows with a y scale of 1.2 and the bucket's dirt is hidden.
        Assert.Equal(1.2f, heap.dropPile.transform.localScale.y, 3);
    }

    [Fact]
    public void Job22_TheBaffleDrillsTheRoadIntoRubbleAndTheRockAway()
    {
        Controller();
        EffectsManager effects = Obj("Effects").AddComponent<EffectsManager>();
        effects.drillEffect = Obj("DrillDust").AddComponent<ParticleSystem>();
        GameObject machine = Obj("Driller", false);
        InputHandler input = machine.AddComponent<InputHandler>();
        Baffle baffle = Obj("Baffle", false, machine).AddComponent<Baffle>();
        // Turning it 180 degrees about x points the baffle downward, at the road 2 units below.
        // The drill distance of 3 reaches it.
        baffle.transform.rotation = Quaternion.Euler(180, 0, 0);
        Set(baffle, "drillDistance", 3f);
        input.rearMachines = new RearMachine[] { baffle };
        machine.SetActive(true);
        DrillRoad road = Box(At("Road", 0, -2, 0), 1, false).AddComponent<DrillRoad>();
        road.drillTime = 1;
        road.destroyReplace = At("Rubble", 100, 0, 0);
        DrillRock rock = Box(At("Rock", 10, -2, 0), 1, false).AddComponent<DrillRock>();
        rock.drillTime = 0.5f;
        int drilled = 0;
        Drillable.OnDrilled += d => drilled++;
        Step();
        input.ChangeRearMachine(0);
        Wait(0.5f);
        // Progress is the fraction of drillTime drilled: 0.5 s of a 1 s drill gives 0.5.
        Assert.Equal(0.5f, road.progress, 1);
        Assert.True(effects.drillEffect.isPlaying);
        // The dust plays at y = -1.4, between the baffle and the road.
        Assert.Equal(new Vector3(0, -1.4f, 0), effects.drillEffect.transform.position);
        Wait(0.6f);
        Assert.True(road == null);
        // A finished road is destroyed and a copy of destroyReplace is placed at its position,
        // firing OnDrilled once.
        Assert.Equal(new Vector3(0, -2, 0), GameObject.Find("Rubble(Clone)").transform.position);
        Assert.Equal(1, drilled);
        Move(machine, 10, 0, 0);
        Wait(0.6f);
        Assert.True(rock == null);
        Assert.Equal(2, drilled);
        // The rock has no replacement, so the road's rubble is still the only copy.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Rubble(Clone)");
    }

    [Fact]
    public void Job23_TheForksTakeTheLoadAtThePickMarkAndLeaveItAtTheDropMark()
    {
        Forks forks = Box(Obj("Forks"), 1, false).AddComponent<Forks>();
        forks.forkObject = Obj("ForkLoad", false, forks.gameObject);
        int picks = 0, drops = 0;
        Forks.OnForkPick += () => picks++;
        Forks.OnForkDrop += () => drops++;
        ForkLiftObject pick = Box(At("PickMark", 0, 0, 10), 2, true).AddComponent<ForkLiftObject>();
        pick.forkObject = At("Pallet", 0, 0, 10);
        ForkLiftObject drop = Box(At("DropMark", 0, 0, 20), 2, true).AddComponent<ForkLiftObject>();
        drop.liftType = ForkLiftType.drop;
        GameObject placed = drop.forkObject = Obj("PlacedPallet", false, drop.gameObject);
        Move(forks.gameObject, 0, 0, 10);
        // Touching the pick mark hides the pallet, shows the load on the forks and destroys the
        // mark, firing OnForkPick once.
        Assert.True(Off(pick.forkObject) && On(forks.forkObject) && pick == null);
        Assert.Equal(1, picks);
        Move(forks.gameObject, 0, 0, 20);
        Assert.True(Off(forks.forkObject) && On(placed) && drop == null && placed != null);
        Assert.Equal(1, drops);
        // The drop mark is destroyed too, but its placed pallet survives because it is unparented
        // first.
        Assert.Null(placed.transform.parent);
    }

    [Fact]
    public void Job24_DrivingTheTicksIntoATreeMarkPlantsTheTree()
    {
        Controller();
        Ticks ticks = Box(Obj("TreeTruck"), 1, false).AddComponent<Ticks>();
        ticks.tree = Obj("Tree", false);
        GameObject mark = Box(At("TreeMark", 0, 0, 10), 2, true);
        mark.AddComponent<TreeTick>();
        Move(ticks.gameObject, 0, 0, 10);
        // The tree shows and the task reports on contact.
        Assert.True(On(ticks.tree));
        Assert.Equal(1, Reported);
        Wait(0.3f);
        Assert.True(mark != null);
        Wait(0.3f);
        // The mark is destroyed between 0.3 and 0.6 s after the contact.
        Assert.True(mark == null);
    }

    [Fact]
    public void Job25_TheCementButtonSpraysForTwelveSecondsThenReports()
    {
        Controller();
        GameObject machine = Obj("CementMachine");
        machine.AddComponent<AudioSource>();
        CementMachineWorking cement = machine.AddComponent<CementMachineWorking>();
        GameObject spray = cement.cementParticles = Obj("Spray", false);
        cement.cementPartsAnimator = Obj("Parts");
        Animator parts = cement.cementPartsAnimator.AddComponent<Animator>();
        parts.enabled = false;
        cement.cementBtn = Obj("CementBtn");
        Step();
        cement.CementThrower();
        // The button hides at once and the parts animation starts.
        Assert.True(parts.enabled && Off(cement.cementBtn));
        Wait(2.9f);
        Assert.True(Off(spray));
        Wait(0.2f);
        // The spray starts between 2.9 and 3.1 s.
        Assert.True(On(spray));
        Wait(11.8f);
        Assert.Equal(0, Reported);
        Wait(0.2f);
        Assert.True(Off(spray));
        // The spray stops and the task reports between 14.9 and 15.1 s, about twelve seconds after
        // the spray began.
        Assert.Equal(1, Reported);
    }

    [Fact]
    public void Job26_CraneExtenderRopeAndChainFollowTheirControls()
    {
        GameObject crane = Obj("Crane");
        crane.AddComponent<AudioSource>();
        CraneController controls = crane.AddComponent<CraneController>();
        Transform extender = controls.extenderArm = Obj("Extender", true, crane).transform;
        extender.localPosition = new Vector3(-13, 0, 0);
        controls.mainArm = Obj("Rope").transform;
        controls.ropeLength = Obj("RopeSlider").AddComponent<Slider>();
        controls.ropeLength.maxValue = 10;
        controls.craneButtonPressed = Obj("ButtonSound");
        AudioSource buttonSound = controls.craneButtonPressed.AddComponent<AudioSource>();
        GameObject tracks = Obj("Tracks");
        Rigidbody body = tracks.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.velocity = new Vector3(2, 0, 0);
        CraneChainMovement chain = tracks.AddComponent<CraneChainMovement>();
        Material belt = (chain.beltMesh = tracks.AddComponent<SkinnedMeshRenderer>()).materials[0];
        chain.textureChangeSpeed = 0.01f;
        Step();
        Assert.Equal(0f, belt.mainTextureOffset.x);
        controls.OnExtenderUp(true);
        Wait(1);
        float x = extender.localPosition.x;
        // One second of Up moves the extender from -13 to about -12.
        Assert.True(x >= -12.001f && x < -11.9f);
        controls.OnExtenderUp(false);
        controls.OnExtenderDown(true);
        // The button sound plays only while a control is held.
        Assert.True(buttonSound.isPlaying);
        Wait(0.5f);
        controls.OnExtenderDown(false);
        Assert.False(buttonSound.isPlaying);
        Wait(0.5f);
        // Down held for 0.5 s, then released for 0.5 s, leaves the extender one unit below where
        // Up left it.
        Assert.Equal(x - 1, extender.localPosition.x, 3);
        controls.ropeLength.value = 3;
        controls.RopeLengthChange();
        // The rope scale is the negated slider value: 3 gives -3.
        Assert.Equal(-3f, controls.mainArm.localScale.y);
        chain.AccelatorUp();
        Wait(1);
        // With the tracks moving at 2 on x, one second of accelerating sets the belt offset to
        // -1.2. Half a second of braking brings it back to -0.6.
        Assert.Equal(-1.2f, belt.mainTextureOffset.x, 3);
        chain.AccelatorDown();
        Wait(0.5f);
        Assert.Equal(-0.6f, belt.mainTextureOffset.x, 3);
    }

    [Fact]
    public void Job27_DrivingTheMachineMovesItSwapsToolsScrollsTheRoadAndShakesTheCab()
    {
        GameObject machine = Obj("Machine", false);
        Rigidbody body = machine.AddComponent<Rigidbody>();
        machine.AddComponent<MoveMachine>().speed = 60;
        InputHandler input = machine.AddComponent<InputHandler>();
        RearBucket bucket = Obj("Bucket", false, machine).AddComponent<RearBucket>();
        Baffle baffle = Obj("Baffle", false, machine).AddComponent<Baffle>();
        baffle.machineType = RearMachineType.baffle;
        input.rearMachines = new RearMachine[] { bucket, baffle };
        Forks forks = Obj("Forks", false, machine).AddComponent<Forks>();
        input.fronMachines = new FrontObjects[] { forks };
        input.cabinRenderer = Obj("Cabin", true, machine).AddComponent<MeshRenderer>();
        input.bodyMats = new Material[] { new Material(), new Material() };
        Shaker shaker = Obj("Cab", true, machine).AddComponent<Shaker>();
        shaker.shakeDuration = 0.5f;
        shaker.shakeSpeed = 5;
        shaker.shakeAmount = 0.5f;
        Transform view = Obj("CabCamera", true, shaker.gameObject).transform;
        view.localPosition = Vector3.up;
        machine.SetActive(true);
        MoveTextureUV road = Obj("Road").AddComponent<MoveTextureUV>();
        road.y = 0.25f;
        Renderer roadRenderer = road.gameObject.AddComponent<MeshRenderer>();
        Step();
        input.ChangeRearMachine(0);
        input.ChangeRearMachine(1);
        // Choosing rear tool 1 after tool 0 leaves only the baffle active.
        Assert.True(Off(bucket.gameObject) && !bucket.isActive && On(baffle.gameObject) && baffle.isActive);
        Assert.Equal(RearMachineType.baffle, input.curRearMachine);
        input.ChangeFrontMachine(0);
        Assert.True(On(forks.gameObject) && forks.isActive);
        input.ChangeColor(1);
        Assert.Same(input.bodyMats[1], input.cabinRenderer.material);

        Input.SetButton("Forward", true);
        Wait(1);
        // While Forward is held, the road offset is (0.5 t, -0.25 t), with 0.25 taken from the
        // road's y and t being Time.time.
        Vector2 scrolled = new Vector2(Time.time * 0.5f, -Time.time * 0.25f);
        Assert.Equal(scrolled, roadRenderer.material.mainTextureOffset);
        Input.SetButton("Forward", false);
        Step();
        // One frame after Forward is released the offset is unchanged, so the road scrolls only
        // while driving.
        Assert.Equal(scrolled, roadRenderer.material.mainTextureOffset);
        Assert.Equal(-2f, body.velocity.z, 3);
        // Forward drives the machine along -z: its velocity is -2 and it has moved past z = -0.8.
        Assert.True(machine.transform.position.z < -0.8f);
        Input.SetButton("Left", true);
        Wait(1);
        Input.SetButton("Left", false);
        Assert.True(machine.transform.forward.x > 0.1f);

        Input.SetButton("Jump", true);
        Wait(0.2f);
        Assert.True((view.localPosition - Vector3.up).sqrMagnitude > 1e-4f);
        Wait(2);
        // The cab camera leaves its local (0, 1, 0) during the shake and is back there within
        // about 2 s.
        Assert.True((view.localPosition - Vector3.up).sqrMagnitude < 1e-4f);
    }

    [Fact]
    public void Job28_SmallPartsShowHideAndAnimateAsTheyAreToggled()
    {
        GameManager.Instance.CurrentPlayer = 2;
        GameObject bodies = Obj("Bodies", false);
        GameObject[] body = Children(bodies, "Body", 4, false);
        bodies.AddComponent<ChildActiavation>();
        bodies.SetActive(true);
        HandImage hint = Obj("Hint").AddComponent<HandImage>();
        hint.hand = Obj("Hand", false);
        UIPanel panel = Obj("Panel").AddComponent<UIPanel>();
        panel.hasAnimation = true;
        Animator panelAnim = panel.gameObject.AddComponent<Animator>();
        GameObject star = Obj("Star", false);
        star.AddComponent<CompletionStar>();
        SoundManager sounds = Obj("Sounds").AddComponent<SoundManager>();
        sounds.weaponPick = sounds.gameObject.AddComponent<AudioSource>();
        Testing truck = Obj("IntroTruck").AddComponent<Testing>();
        truck.truckAnimator = truck.gameObject.AddComponent<Animator>();
        truck.truckAnimator.enabled = false;
        Step();
        // With CurrentPlayer set to 2, only Body_2 is shown, and the hint hand starts on.
        Assert.True(On(body[2], hint.hand) && Off(body[0], body[1], body[3]));
        panel.TogglePanel();
        Assert.True(AnimatorBool(panelAnim, "Open"));
        panel.TogglePanel();
        Assert.False(AnimatorBool(panelAnim, "Open"));
        star.SetActive(true);
        // The star starts at (6, 6, 1) when activated and shrinks to full size within 0.2 s.
        Assert.Equal(new Vector3(6, 6, 1), star.transform.localScale);
        Wait(0.2f);
        Assert.Equal(Vector3.one, star.transform.localScale);
        SoundManager.Instance.PlayEffect(sounds.weaponPick);
        Assert.True(sounds.weaponPick.isPlaying);
        Assert.True(truck.truckAnimator.enabled);
        truck.SendMessage("ReverseAnimattion");
        // The intro truck's animator is enabled at start, and ReverseAnimattion sets its speed to
        // -1.
        Assert.Equal(-1f, truck.truckAnimator.speed);
        Wait(3.8f);
        // The hand hides after about 3.8 s.
        Assert.True(Off(hint.hand));
    }

    [Fact]
    public void FloorTilesTouchedWithinHalfASecondOfTheLastAreSkipped()
    {
        // Both tiles sit on a 26-tile scale, and percentages drop the fraction: 1/26 shows "3" and
        // 2/26 shows "7".
        FloorTexture floor = Tiler(2);
        GameObject second = GameObject.Find("Tile_1");
        Move(floor.gameObject, 0, 0, 10);
        // At z = 11.5 the tiler touches Tile_1 within half a second of Tile_0, so the touch is
        // ignored and the tile keeps its grime and collider.
        Move(floor.gameObject, 0, 0, 11.5f);
        Wait(0.6f);
        Assert.Equal("3  %", floor.percentage.text);
        Assert.True(On(Kid(second.transform, 0)) && second.GetComponent<BoxCollider>().enabled);
        Move(floor.gameObject, 0, 0, 0);
        // Leaving and re-entering after the window counts the tile.
        Move(floor.gameObject, 0, 0, 12);
        Assert.Equal("7  %", floor.percentage.text);
    }

    [Fact]
    public void InteriorItemsAreFreeWithinTheVehiclesRangeAndTheRestUnlockByViews()
    {
        VALVOBEX_GameController gc = Controller();
        InteriorSelection room = Obj("Room", false).AddComponent<InteriorSelection>();
        GameObject[] items = room.interiorObjects = Children(Obj("Hall"), "Item", 6, false);
        GameObject[] buttons = room.selctionBtns = Children(Obj("Buttons"), "Btn", 6, true);
        foreach (GameObject b in buttons)
        {
            b.AddComponent<Image>();
            b.AddComponent<Button>();
        }
        room.objSprite = new Sprite[6];
        room.doneBtn = Obj("Done", false);
        room.doneBtn.AddComponent<Button>();
        room.joy = Obj("Joy");
        room.joy.AddComponent<ParticleSystem>();
        room.rewardedVideoDialog = gc.rewardedVideoBox;
        room.gameObject.SetActive(true);
        Step();
        // With CurrentPlayer 2, item 2 opens at once, shows the done button and plays the joy
        // effect.
        Click(buttons[2]);
        Assert.True(On(items[2], room.doneBtn) && room.joy.GetComponent<ParticleSystem>().isPlaying);
        Click(buttons[3]);
        Assert.True(On(items[2], gc.rewardedVideoBox));
        // A completed rewarded video closes the box and unlocks item 3 for the next click, which
        // replaces item 2.
        new ConsoliAds().onRewardedVideoAdCompleted(AdNetworkName.ADCOLONYREWARDEDVIDEO);
        Assert.True(Off(gc.rewardedVideoBox));
        Click(buttons[3]);
        Assert.True(On(items[3]) && Off(items[2]));

        // Item 4 stays hidden with CurrentPlayer 1 but opens with CurrentPlayer 2, which does not
        // open item 5; CurrentPlayer 3 does.
        GameManager.Instance.CurrentPlayer = 1;
        Click(buttons[4]);
        Assert.True(Off(items[4]));
        GameManager.Instance.CurrentPlayer = 2;
        Click(buttons[4]);
        Click(buttons[5]);
        Assert.True(On(items[4]) && Off(items[5]));
        GameManager.Instance.CurrentPlayer = 3;
        Click(buttons[5]);
        Assert.True(On(items[5]));

        GameManager.Instance.CurrentPlayer = 0;
        // With CurrentPlayer 0, a saved value of 1 does not unlock item 4 but a value of 2 does.
        PlayerPrefs.SetInt("Level1HallItem4", 1);
        Click(buttons[4]);
        Assert.True(Off(items[4]));
        PlayerPrefs.SetInt("Level1HallItem4", 2);
        Click(buttons[4]);
        Assert.True(On(items[4]));
        Click(room.doneBtn);
        Click(buttons[0]);
        // After Done, item clicks no longer change the room, and the report follows within 1.1 s.
        Assert.True(On(items[4]) && Off(items[0]));
        Wait(1.1f);
        Assert.Equal(1, Reported);
    }

    [Fact]
    public void TheCarrierTakesOneLoadAtATime()
    {
        Controller();
        GameObject carrier = Carrier().gameObject;
        Load("rodPick", 10);
        GameObject wood = Load("PickWood", 20).transform.parent.gameObject;
        Box(At("RodDrop", 0, 0, 30, "rodDrop"), 1, false);
        Box(At("WoodDrop", 0, 0, 40, "DropWood"), 1, false);
        Step();
        Move(carrier, 0, 0, 10);
        Move(carrier, 0, 0, 20);
        // While the rod is carried, the wood stack is ignored and no wood is loaded.
        Assert.True(On(wood) && Off(Kid(carrier.transform, 1)));
        Assert.Equal(1, Reported);
        Move(carrier, 0, 0, 30);
        Move(carrier, 0, 0, 20);
        // After the rod is dropped, the wood can be picked.
        Assert.True(Off(wood, Kid(carrier.transform, 0)) && On(Kid(carrier.transform, 1)));
        Assert.Equal(2, Reported);
        Move(carrier, 0, 0, 40);
        Assert.True(Off(Kid(carrier.transform, 1)));
    }

    [Fact]
    public void FootPathZonesFireOnceSharingTheSavedPipeIndex()
    {
        // Left by an earlier play: every pipe laid and every pipe picked.
        PlayerPrefs.SetInt("f_Drop", 3);
        // These saved values act as the earlier play's progress.
        PlayerPrefs.SetInt("f_Pick", -1);
        GameObject[] laid = Children(Obj("Laid"), "Pipe", 3, false);
        GameObject[] stacked = Children(Obj("Stacked"), "Pipe", 4, true);
        for (int i = 0; i < 3; i++)
        {
            FootPathActivation zone = Box(At("Zone_" + i, 0, 0, 10 * (i + 1)), 2, true).AddComponent<FootPathActivation>();
            zone.drop = i < 2;
            zone.pick = i == 2;
            zone.pipes = i < 2 ? laid : stacked;
        }
        GameObject carrier = Box(At("Carrier", 0, 0, 0, "Pipe"), 1, false);
        Step();
        Move(carrier, 0, 0, 10);
        Move(carrier, 0, 0, 0);
        Move(carrier, 0, 0, 10);
        // Two entries into zone 0 lay only the first pipe, and zone 1 lays the second, so both
        // drop zones share one index.
        Assert.True(On(laid[0]) && Off(laid[1], laid[2]));
        Move(carrier, 0, 0, 20);
        Assert.True(On(laid[1]));
        Move(carrier, 0, 0, 30);
        Assert.True(On(stacked[0], stacked[1], stacked[2]) && Off(stacked[3]));
        // The pick zone shows stacked pipes 0–2, hides pipe 3, and saves 2 under f_Pick.
        Assert.Equal(2, PlayerPrefs.GetInt("f_Pick"));
    }

    [Fact]
    public void AParkingPointFiresOnceAndParksTheVehicleFrozen()
    {
        VALVOBEX_GameController gc = Controller();
        gc.rcc_Controls = Obj("Controls");
        Fader();
        GameObject van = Box(At("Van", 0, 0, 0, "Player"), 2, false);
        Rigidbody body = van.AddComponent<Rigidbody>();
        RCC_CarControllerV3 drive = van.AddComponent<RCC_CarControllerV3>();
        ParkingPoint point = Box(At("Bay", 0, 0, 10), 4, true).AddComponent<ParkingPoint>();
        point.controller = gc;
        point.lastObj = true;
        point.ParkingPosition = At("Spot", 5, 0, 10).transform;
        point.ParkingPosition.rotation = Quaternion.Euler(0, 90, 0);
        Step();
        Move(van, 0, 0, 10);
        Move(van, 0, 0, 0);
        Move(van, 0, 0, 10);
        // The first entry hides the point's renderer; leaving and re-entering does not restart the
        // sequence.
        Assert.False(point.GetComponent<MeshRenderer>().enabled);
        Wait(2.4f);
        Assert.Equal(0, Reported);
        Wait(0.2f);
        // The report comes between 2.4 and 2.6 s.
        Assert.Equal(1, Reported);
        Assert.Equal(new Vector3(5, 0, 10), van.transform.position);
        Assert.True(van.transform.rotation == point.ParkingPosition.rotation);
        // The van is placed at ParkingPosition, with its rotation, then frozen with driving and
        // controls off.
        Assert.True(body.isKinematic && !drive.enabled && Off(gc.rcc_Controls));
        Move(van, 0, 0, 10);
        Wait(3);
        // Entering again later reports nothing more.
        Assert.Equal(1, Reported);
    }

    [Fact]
    public void RolledPatchesCountOnceAndMudOnlyOnceWateringIsAllowed()
    {
        Controller();
        GameObject patches = Obj("Patches");
        Patch(patches, "Tar", 10);
        GameObject mud = Patch(patches, "MudRoad", 20);
        Patch(patches, "CarpetedRoad", 30);
        GameObject last = Obj("LastParking", false);
        Material rolled = new Material();
        GameObject roller = Roller(patches, last, rolled);
        Step();
        PassOver(roller, 20);
        // Before watering is allowed, the mud patch keeps its material and collider.
        Assert.NotSame(rolled, mud.GetComponent<MeshRenderer>().material);
        Assert.NotNull(mud.GetComponent<BoxCollider>());
        PassOver(roller, 10);
        // The second pass over tar finds no collider left and changes nothing.
        PassOver(roller, 10);
        GameManager.Instance.canWater = true;
        PassOver(roller, 20);
        Assert.Same(rolled, mud.GetComponent<MeshRenderer>().material);
        Assert.True(Off(last));
        PassOver(roller, 30);
        // The last parking point appears only after the carpeted road, the last patch left.
        Assert.True(On(last));
    }

    [Fact]
    public void TheLifterSliderSignRaisesOrLowersBothToolsAndAccelEases()
    {
        GameObject machine = Obj("Loader", false);
        InputHandler input = machine.AddComponent<InputHandler>();
        input.rearMachines = new RearMachine[] { Obj("Bucket", false, machine).AddComponent<RearBucket>() };
        input.fronMachines = new FrontObjects[] { Obj("Lifter", false, machine).AddComponent<Forks>() };
        input.frontSlider = Obj("LiftSlider").AddComponent<Slider>();
        input.frontSlider.minValue = -1;
        input.frontSlider.value = -0.5f;
        machine.SetActive(true);
        Step();
        // With no front tool chosen, the slider sets no inputs.
        Assert.False(input.frontUpInput);
        input.ChangeFrontMachine(0);
        Step();
        // A negative slider value raises both the front and the rear tools, a positive value
        // lowers both, and zero clears all four inputs.
        Assert.True(input.frontUpInput && input.rearUpInput && !input.frontDownInput && !input.rearDownInput);
        input.frontSlider.value = 0.5f;
        Step();
        Assert.True(input.frontDownInput && input.rearDownInput && !input.frontUpInput && !input.rearUpInput);
        input.frontSlider.value = 0;
        Step();
        Assert.False(input.frontUpInput || input.rearUpInput || input.frontDownInput || input.rearDownInput);
        Input.SetAxis(Statics.VerticalRearInput, 0.5f);
        Input.SetAxis(Statics.HorizontalRearInput, -0.6f);
        Step();
        // A positive vertical rear axis with a negative horizontal one sets arrow3Down and leaves
        // arrow2Up false.
        Assert.True(!input.arrow2UpInput && input.arrow3DownInput);
        input.Accel(0.8f);
        Assert.Equal(0.8f, input.accel);
        input.moveThreshold = 0.5f;
        input.Accel(0);
        // With a zero input, accel eases over moveThreshold seconds using the last frame's time:
        // 0.8 × (1 − (1/30) / 0.5) ≈ 0.747.
        Assert.Equal(0.8f * (1 - (1f / 30) / 0.5f), input.accel, 4);
    }

    [Fact]
    public void LevelThreesSecondObjectiveFollowsItsOwnRouteAndTheLastLegHidesTheArrow()
    {
        GameManager.Instance.CurrentLevel = 3;
        GameManager.Instance.Objectives = 1;
        GameObject van = Box(Obj("Van", false), 2, false);
        van.tag = "Player";
        Player player = van.AddComponent<Player>();
        player.arrowPointing = Children(Obj("Route"), "Default", 2, true);
        GameObject[] route = player.arrowPointingLevel3_2 = Children(Obj("Route3_2"), "Point", 3, true);
        player.arrowPointingLevelSix = new GameObject[0];
        GameObject arrow = Obj("Arrow", false, van);
        Set(player, "arrow", arrow);
        van.SetActive(true);
        Box(At("ParkingPoint", 0, 0, 10), 2, true);
        Step();
        // Level 3 with one objective left uses the 3_2 route: only its first point shows, the
        // arrow is on, and the default route is left as it was.
        Assert.True(On(route[0], arrow, GameObject.Find("Default_1")) && Off(route[1], route[2]));
        Move(van, 0, 0, 10);
        // Entering the parking point moves the route on to its second point.
        Assert.True(On(route[1]) && Off(route[0], route[2]));
        Move(van, 0, 0, 0);
        Move(van, 0, 0, 10);
        // The next entry hides the whole route and the arrow, and the third point is never shown.
        Assert.True(Off(route) && Off(arrow));
    }
}
