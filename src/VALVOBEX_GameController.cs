/*
 * Runs one gameplay scene's level from start to end. Start reads the level number from GameManager
 * and turns on that level's house. It either starts play at once or, for second-player levels,
 * shows an instruction box, then a camera tour, and only after that runs OccupiedStart. Objectives
 * are stepped through in order by ActivateFinishPoint, which advances FinishCount, while an
 * optional timer ticking once a second counts LevelTime down and calls GameLoose at zero.
 * OnLevelCheck compares GameManager's objective count and status and starts OnLevelStatus, which
 * shows the failed panel or runs the win sequence: level unlock, cash, stars and an interstitial
 * ad, with progress saved through VALVOBEX_SaveLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Levels and levelStartObj are indexed by Current - 1, so GameManager.Instance.CurrentLevel must
/// lie in 1..Levels.Length when the scene starts.
/// </summary>
public class VALVOBEX_GameController : MonoBehaviour 
{
    [Header("Scene Selection")]
     public Scenes PreviousScene;
     public Scenes NextScene;
    
    [Header("Main Player", order = 1)]
    public GameObject[] Players;
    public GameObject PlayerMain;

    [Header("Level Information")]
     public int PlayableLevels = 15;

    [Header("Debug Values")]
    [Range (1, 15)]
     public int StartLevel = 1;

    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;

    public Level_Data[] Levels;


    [Header("Level End Delay")]
    public float DelayTime;


    [Header("Ad Sequence ID")]
    public int SequenceID;

    /// <summary>
    /// EnableStar lights indices 0–2 on levels 1–5 and indices 3–5 on later levels, so this array
    /// needs at least six entries.
    /// </summary>
    [SerializeField] GameObject[] levelCompletionStars;

    GameObject AudioSource_Parent;

    /// <summary>
    /// Found by name after InitializeAudio creates it; OnLevelCheck plays the win and fail clips
    /// through its AudioSource.
    /// </summary>
    GameObject FX_AudioSource;

    /// <summary>
    /// One-based level number copied from GameManager in Start; every Levels lookup subtracts one.
    /// </summary>
    int Current;
    /// <summary>
    /// Starts at 0 and is raised by each ActivateFinishPoint call and each instruction typing run;
    /// it picks which objective comes next.
    /// </summary>
    int FinishCount;

    bool isTimerEnabled;

    int Rewardamount;

    [HideInInspector]
    public bool TimerPaused;
    public GameObject rcc_Controls;
    public GameObject helpBox;
    public Text levelText;

    public GameObject rcc_Cam;
    public GameObject rewardedVideoBox;
    public GameObject startInstructionDailog;
    public LevelStart l_Start;
    public GameObject visitorCamera;
    public GameObject inGameInsBox;
    public Text inGameInstructions;
    public GameObject[] levelStartObj;
    public Text levelCash;
    public Text TotalCash;
    public GameObject secondPlayer;
    public Transform secondPlayerSpawnPoint;
    public GameObject instructionBox;
    public GameObject interiorPatti;
    public GameObject[] houses;
    public GameObject hud;
    public GameObject miniMap;
    public GameObject interiorObjectText;
    public GameObject currentObj;

    int reward;

    float TimePerct;

    /// <summary>
    /// Mirrors GameManager.Instance.Objectives; it is set in ActivateLevel and refreshed at each
    /// OnLevelCheck.
    /// </summary>
    public int ObjectivesLeft;

    /// <summary>
    /// Seconds remaining, seeded as Minutes * 60 + Seconds; for example 2 minutes 30 seconds gives
    /// 150.
    /// </summary>
    public float LevelTime;
    /// <summary>
    /// Creates a child object named by the caller under the scene object "SFXController" and gives
    /// it an AudioSource at priority 128. The obj parameter is a copy of the reference, so the new
    /// object does not reach the caller's field, which is why OccupiedStart looks it up by name
    /// afterwards.
    /// </summary>
    void InitializeAudio(GameObject obj,string name)
    {
        AudioSource_Parent = GameObject.Find("SFXController");
        obj = new GameObject(name); 
        obj.transform.position = AudioSource_Parent.transform.position;
        obj.transform.rotation = AudioSource_Parent.transform.rotation;
        obj.transform.parent = AudioSource_Parent.transform;
        obj.AddComponent<AudioSource>();
        obj.GetComponent<AudioSource>().priority = 128;
    }
    void Start()
    {     
      
        // Time.timeScale is static and survives scene loads; the pause, fail and win paths here
        // leave it at 0, so it is reset before anything else.
        Time.timeScale = 1.0f;
        
        Current = GameManager.Instance.CurrentLevel;
        StartLevel = GameManager.Instance.CurrentLevel;
        // The house flags are tested in order and only the first one set is used; if none is set,
        // no house is turned on.
        if(Levels[Current - 1].house_1)
        {
            houses[0].SetActive(true);
        }
        else if(Levels[Current - 1].house_2)
        {
            houses[1].SetActive(true);
        }
        else if(Levels[Current - 1].house_3)
        {
            houses[2].SetActive(true);
        }
        else if(Levels[Current - 1].house_4)
        {
            houses[3].SetActive(true);
        }
        // Second-player levels show the LevelStart instruction and wait: the player spawns in
        // PlayerSpawning, and OccupiedStart runs only at the end of CamVisit, which
        // okBtnFunctionality starts. Other levels spawn the player and start at once.
        if(Levels[Current - 1].secondPlayer)
        {
            levelStartObj[Current - 1].SetActive(true);
            l_Start = levelStartObj[Current - 1].GetComponent<LevelStart>();
            instructionBox.SetActive(true);
            instructionBox.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = l_Start.levelInstruction.ToString();
            // After two seconds LevelDecider shows the instruction box's second child.
            Invoke("LevelDecider",2);
        }
        else
        {
            OccupiedStart();   
            SpawnPlayer();

        }
        
        
    }
    void LevelDecider()
    {
        instructionBox.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides the instruction box. On second-player levels it also spawns the main player, places
    /// secondPlayer at its spawn point and hands control to LevelStartProcedure; on other levels it
    /// only hides the box.
    /// </summary>
    public void PlayerSpawning()
    {
        instructionBox.SetActive(false);
        if(Levels[Current - 1].secondPlayer)
        {
           
            SpawnPlayer(); 
            
            secondPlayer.transform.position = secondPlayerSpawnPoint.position;
            secondPlayer.transform.rotation = secondPlayerSpawnPoint.rotation;
            secondPlayer.SetActive(true);
            l_Start.LevelStartProcedure();  
        }
    }
    /// <summary>
    /// The real level start, run either from Start or at the end of CamVisit. InitializeLevel must
    /// come before ActivateLevel and ActivateFinishPoint, because it hides every finish point so
    /// that only the first one ends up active. The sound source must exist before OnLevelCheck
    /// plays clips through FX_AudioSource.
    /// </summary>
    void OccupiedStart()
    {
        // Clears the previous run's status so the "Loose" checks in GameTimer and OnLevelCheck
        // start fresh.
        GameManager.Instance.GameStatus = null;

        Time.timeScale = 1.0f;
        AudioListener.pause = false;

        if (Levels[Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
            Game_Elements.Timer.SetActive(true);
        }
        else
        {
            isTimerEnabled = false;
            Game_Elements.Timer.SetActive(false);
        }

        // The Initialized flag on the GameManager instance keeps save data from being reloaded on
        // every scene entry.
        if (!GameManager.Instance.Initialized)
        {
            InitializeGame();
        }
        InitializeLevel();
        InitializeAudio(FX_AudioSource, "FX_AudioSource");
        // Fetches by name the object InitializeAudio just made, since that method cannot hand it
        // back through its parameter.
        FX_AudioSource = GameObject.Find("FX_AudioSource");
        hud.SetActive(true);
        ActivateLevel();
        // On second-player levels PlayerMain was set in PlayerSpawning before the tour ended, so
        // SelectedPlayerSetting can use it. Other levels show the LevelStats instruction instead.
        if(Levels[Current - 1].secondPlayer)
        {
            SelectedPlayerSetting();
        }
        else
        {
            instructionBox.SetActive(true);
            instructionBox.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = Levels[Current - 1].LevelObject.GetComponent<LevelStats>().level_Instructions.ToString();
            Invoke("LevelDecider",2);
            interiorPatti.SetActive(true);

        }
     
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level " + GameManager.Instance.CurrentLevel + "Start");
        // Because PlayerPrefs persist, this flag is reset to 0 so the first ActivateFinishPoint
        // call knows there is no previous finish point to strip; that call sets it back to 1.
        PlayerPrefs.SetInt("DestroyMap",0);
        // The first call, with FinishCount at 0, turns on objective 0 and leaves FinishCount at 1.
        if (Levels[Current - 1].Objectives.Length > 0)
        {
            ActivateFinishPoint();
        }

       
        levelText.text = "LEVEL " + GameManager.Instance.CurrentLevel.ToString();

         if(Levels[Current - 1].interior)
         {
              
             miniMap.SetActive(false);
         }

         // Ticks GameTimer every second from now on; CancelInvoke in OnLevelStatus stops it.
         if(isTimerEnabled)
         {
             InvokeRepeating("GameTimer",0,1); 
         }
         
           
       
    }
    void SecondPlayer()
    {
        if(Levels[Current - 1].secondPlayer)
        {
            secondPlayer.SetActive(true);
            rcc_Cam.GetComponent <RCC_Camera>().TPSDistance = 5f;
            rcc_Cam.GetComponent <RCC_Camera>().TPSDistance = 5f;
        }
    }
    /// <summary>
    /// Builds a fresh SaveData, fills it from stored progress, then marks the game initialized.
    /// </summary>
    void InitializeGame()
    {
        SaveData.Instance = new SaveData();
        VALVOBEX_SaveLoad.LoadProgress();
        GameManager.Instance.Initialized = true;
    }
    /// <summary>
    /// Clears the start dialog's two images and two texts, hides its sixth child and the dialog
    /// itself, then starts the camera tour.
    /// </summary>
    public void okBtnFunctionality()
    {
        startInstructionDailog.transform.GetChild(1).GetComponent<Image>().sprite = null;
        startInstructionDailog.transform.GetChild(2).GetComponent<Image>().sprite = null;
        startInstructionDailog.transform.GetChild(1).gameObject.SetActive(false);
        startInstructionDailog.transform.GetChild(2).gameObject.SetActive(false);
        startInstructionDailog.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = " ";
        startInstructionDailog.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>().text = " ";
        startInstructionDailog.transform.GetChild(5).transform.gameObject.SetActive(false);
       
        startInstructionDailog.SetActive(false);
        StartCoroutine(CamVisit());
    }
    /// <summary>
    /// Moves the camera to each camMovePoints entry, shows the matching camPointsText and waits 1
    /// s, with a fade between points. For example, three points take about 1+1+1+1+1 s plus the
    /// final 1 s fade. camPointsText needs at least as many entries as camMovePoints. The tour ends
    /// by hiding the camera and running OccupiedStart behind the fade.
    /// </summary>
    IEnumerator CamVisit()
    {
        visitorCamera.SetActive(true);
        for (int i = 0; i < l_Start.camMovePoints.Length; i++)
        {
            visitorCamera.transform.position = l_Start.camMovePoints[i].position;
            visitorCamera.transform.rotation = l_Start.camMovePoints[i].rotation;
            inGameInsBox.SetActive(true);
            inGameInstructions.text = l_Start.camPointsText[i].ToString();
            yield return new WaitForSeconds(1);
            // Leaves out the fade after the last point, because the closing fade below covers it.
            if((i+1) != l_Start.camMovePoints.Length)
            {
                Fader.Instance.FadeIn(1.0f);
                yield return new WaitForSeconds(1);
                Fader.Instance.FadeOut(1.0f);
            }
        }

        Fader.Instance.FadeIn(1.0f);
        yield return new WaitForSeconds(1);
        visitorCamera.SetActive(false);
        inGameInstructions.text = " ";
        inGameInsBox.SetActive(false);
        OccupiedStart();
        Fader.Instance.FadeOut(1.0f);
    }

    /// <summary>
    /// Hides every end, menu and loading panel and turns off every finish point. It then logs setup
    /// problems: an empty instruction, no objectives, or rewards switched on without bands.
    /// </summary>
    void InitializeLevel()
    {
        Time.timeScale = 1.0f;

        Game_Elements.LevelComplete.SetActive(false);
        Game_Elements.FinalComplete.SetActive(false);
        Game_Elements.LevelFailed.SetActive(false);
        Game_Elements.GameExit.SetActive(false);
        Game_Elements.LoadingScreen.SetActive(false);
        Game_Elements.PauseMenu.SetActive(false);
        Game_Elements.HelpScreen.SetActive(false);

        if (Levels[Current - 1].Objectives.Length > 0)
        {
           

            for (int a = 0; a < Levels[Current - 1].Objectives.Length; a++)
            {
                if (Levels[Current - 1].Objectives[a].FinishPoint != null)
                {
                    Levels[Current - 1].Objectives[a].FinishPoint.SetActive(false);
                }

                // Only an exact empty string warns; a null Instruction passes this check.
                if (Levels[Current - 1].Objectives[a].Instruction == string.Empty)
                {
                    Debug.LogWarning("Please write insctruction for Level->" + GameManager.Instance.CurrentLevel + " Objective->" + (a + 1) + " in the inspector !");
                }

            }
        }
        else if (Levels[Current - 1].Objectives.Length == 0)
        {
            Debug.LogError("No Objectives have been defined in the inspector !");
        }
        if (Levels[Current - 1].GiveReward && Levels[Current - 1].RewardLevels.Length == 0)
        {
            Debug.LogError("No Rewards have been defined in the inspector !");
        }
    }

    /// <summary>
    /// Freezes gameplay with timeScale 0 until CancelHelpBox sets it back to 1; the scaled-time
    /// timer tick also waits meanwhile.
    /// </summary>
    public void HelpBoxAct()
    {
        helpBox.SetActive(true);
        Time.timeScale = 0f;
    }
    
    public void CancelHelpBox()
    {
        Time.timeScale = 1f;
        helpBox.SetActive(false);
    }

    /// <summary>
    /// Needs Players to hold more than CurrentPlayer entries, but turns on Players[CurrentLevel -
    /// 1]. For example, with CurrentPlayer 2 the array needs at least 3 entries, and level 4 then
    /// uses Players[3]. An empty array skips both branches with no log.
    /// </summary>
    void SpawnPlayer()
    {
        if (Players.Length > 0 && Players.Length >= GameManager.Instance.CurrentPlayer + 1)
        {
                Players[GameManager.Instance.CurrentLevel - 1].SetActive(true);
                PlayerMain = Players[GameManager.Instance.CurrentLevel - 1];
                PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
                PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;
        }
        else if (Players.Length < GameManager.Instance.CurrentPlayer + 1 && Players.Length != 0)
        {
            Debug.LogError("Player->" + (GameManager.Instance.CurrentPlayer + 1) + " has not been assigned in the inspector !");
        }
    }

    /// <summary>
    /// Moves PlayerMain to the level's resetPosition, so a player must have been spawned first.
    /// </summary>
    public void ResetPosition()
    {
        PlayerMain.transform.position = Levels[Current-1].resetPosition.position;
        PlayerMain.transform.rotation = Levels[Current-1].resetPosition.rotation;
    }

    /// <summary>
    /// Camera, controls and the "Go To Warehouse" hint are set up only when PlayerMain is named
    /// exactly "PlayerCar", with TPS distance and height taken from the level's LevelStats. The
    /// minimap target and the car controller are set for any player.
    /// </summary>
    void SelectedPlayerSetting()
    {
        if(PlayerMain.name == "PlayerCar")
        {
        
        rcc_Controls.SetActive(true);
        rcc_Cam.SetActive(true);
        rcc_Cam.GetComponent <RCC_Camera>().SetPlayerCar(PlayerMain);
        rcc_Cam.GetComponent <RCC_Camera>().TPSDistance = Levels[Current - 1].LevelObject.GetComponent <LevelStats>().distance;
        rcc_Cam.GetComponent <RCC_Camera>().TPSHeight = Levels[Current - 1].LevelObject.GetComponent <LevelStats>().height;
        inGameInsBox.SetActive(true);
        inGameInstructions.text = " Go To Warehouse";
        Invoke("HideInGameInstruction",4);
        }
        FindObjectOfType <MapCanvasController>().playerTransform = PlayerMain.transform;
        if(PlayerMain.GetComponent <RCC_CarControllerV3>())
        {
            PlayerMain.GetComponent <RCC_CarControllerV3>().enabled = true;
        }
        
    }

    public void RewardedvideoDailog()
    {
        rewardedVideoBox.SetActive(true);
    }
    void HideInGameInstruction()
    {
        inGameInstructions.text = " ";
        inGameInsBox.SetActive(false);
    }

    /// <summary>
    /// Turns on the level object and publishes its objective count to GameManager, which GameTimer
    /// and OnLevelCheck read as the number still left. It also seeds LevelTime from the level's
    /// minutes and seconds.
    /// </summary>
    void ActivateLevel()
    {
        Levels[Current - 1].LevelObject.SetActive(true);
        

        GameManager.Instance.Objectives = Levels[Current - 1].Objectives.Length;

        ObjectivesLeft = GameManager.Instance.Objectives;

        LevelTime = Levels[Current - 1].Minutes * 60 + Levels[Current - 1].Seconds;
    }

    /// <summary>
    /// Steps through objectives, hiding the previous finish point and showing the next. With three
    /// objectives: call 1 shows point 0 (FinishCount 1); call 2 hides 0 and shows 1; call 3 hides 1
    /// and shows 2; call 4, at FinishCount == Length, only hides 2. A level of n objectives
    /// therefore uses n + 1 calls.
    /// </summary>
    void ActivateFinishPoint()
    {
        // DestroyMap tells a first call (nothing to strip) from later ones; on later calls the
        // previous point's MapMarker is removed before it is hidden.
        if(PlayerPrefs.GetInt("DestroyMap") == 1)
        {
            if(Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.GetComponent <MapMarker>() )
            {
                Destroy(Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.GetComponent <MapMarker>()); 
            }
        }
        else
        {
            PlayerPrefs.SetInt("DestroyMap",1);
        }
        if (FinishCount == 0)
        {
            if (Levels[Current - 1].Objectives[FinishCount].FinishPoint != null)
            {
                Levels[Current - 1].Objectives[FinishCount].FinishPoint.SetActive(true);  
                currentObj = Levels[Current - 1].Objectives[FinishCount].FinishPoint;           
            }
        }
        else if(FinishCount == Levels[Current - 1].Objectives.Length)
        {
            if (Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint != null)
            {
                Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.SetActive(false);
            }
        }
        else
        {
            if (Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint != null)
            {
                Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.SetActive(false);
            }

            if (Levels[Current - 1].Objectives[FinishCount].FinishPoint != null)
            {
                Levels[Current - 1].Objectives[FinishCount].FinishPoint.SetActive(true);
            }
            // Tracks the finish point now shown; the last-objective branch leaves it on the final
            // point.
            currentObj = Levels[Current - 1].Objectives[FinishCount].FinishPoint;
        }

        FinishCount++;
    }


    /// <summary>
    /// Empties the instruction text, then types it out after a one-second pause.
    /// </summary>
    public void ShowInstruction()
    {
        Game_Elements.InstructionText.text = string.Empty;

        StartCoroutine(InstructionTextIenumerator());

    }
    /// <summary>
    /// Reads the objective at the current FinishCount and appends one character every 0.05 s, so 20
    /// characters take about 1 s after the first wait. It then raises FinishCount, which shifts the
    /// objective the next ActivateFinishPoint handles.
    /// </summary>
    IEnumerator InstructionTextIenumerator()
    {
        yield return new WaitForSeconds(1);
        string levelInstruciton = Levels[Current - 1].Objectives[FinishCount].Instruction;

        char[] instructionChar = levelInstruciton.ToCharArray();

        foreach (char currentChar in instructionChar)
        {
            Game_Elements.InstructionText.text += currentChar;
            yield return new WaitForSeconds(0.05f);
        }

        FinishCount++;

    }
    /// <summary>
    /// Each tick takes one second off while time is not negative, the status is not "Loose" and
    /// objectives remain, then redraws the timer. From 15 down to 1 second the text turns red and
    /// the countdown sound plays, unless the objectives are already done. At exactly 0 with
    /// objectives left, the sound stops and GameLoose is called.
    /// </summary>
    void GameTimer()
    {
       if(!TimerPaused)
       {
            if(LevelTime >= 0 && GameManager.Instance.GameStatus != "Loose"  && GameManager.Instance.Objectives > 0)
            {
                LevelTime -=1;
            }
            // The int casts truncate; for example, 75 seconds shows as 01:15.
            int minutes = (int)LevelTime / 60;
            int seconds = (int)LevelTime % 60;

            Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minutes, seconds);

            if (LevelTime <= 15 && LevelTime > 0)
            {
                Game_Elements.Timer_txt.color = Color.red;
                SFX_Elements.CountDown.SetActive(true);            
                if(GameManager.Instance.Objectives <= 0)
                {
                    SFX_Elements.CountDown.SetActive(false); 
                }        
            }
            else if (LevelTime == 0 && GameManager.Instance.GameStatus != "Loose"  && GameManager.Instance.Objectives > 0)
            {
                SFX_Elements.CountDown.SetActive(false);
                GameManager.Instance.GameLoose();
            }
       }     
    }
    /// <summary>
    /// Branches on GameManager's remaining objectives. With some left and no loss, the next finish
    /// point is shown. At zero, the last point is hidden, rewards are logged, the music stops and
    /// the win clip plays. On "Loose" with objectives left, the fail clip plays. Both end paths run
    /// OnLevelStatus, which rechecks the status, so a loss with zero objectives still shows the
    /// failed panel.
    /// </summary>
    public void OnLevelCheck()
    {
        // Resets the rewarded-video box's isInteriorUnlock flag on every check.
        rewardedVideoBox.GetComponent <RewardedVideo>().isInteriorUnlock = false;
        ObjectivesLeft = GameManager.Instance.Objectives;
        if (GameManager.Instance.Objectives > 0 && GameManager.Instance.GameStatus != "Loose")
        {
            
            if (Levels[Current - 1].Objectives.Length != 0)
            {
                ActivateFinishPoint();
            }
            else
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }
        }
        else if (GameManager.Instance.Objectives == 0)
        {
            if (Levels[Current - 1].Objectives.Length != 0)
            {
                ActivateFinishPoint();
            }
            else
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }
           

            if (Levels[Current - 1].GiveReward)
            {
                
                GiveRewards(); 
            }
            DisableAudio();

            FX_AudioSource.GetComponent<AudioSource>().PlayOneShot(SFX_Elements.LevelCompleteSFX);
            StartCoroutine(OnLevelStatus());
      
            
        }
        else if (GameManager.Instance.GameStatus == "Loose")
        {
            DisableAudio();
            FX_AudioSource.GetComponent<AudioSource>().PlayOneShot(SFX_Elements.LevelFailedSFX);
            StartCoroutine(OnLevelStatus());
           

        }
    }
    void DisableAudio()
    {
        for(int a=0;a<SFX_Elements.BGMusicLoops.Length;a++)
        {
            SFX_Elements.BGMusicLoops[a].SetActive(false);
        }
    }
    /// <summary>
    /// Uses the band at RewardLevels[Current - 1] to count rewards, so RewardLevels needs at least
    /// Current entries. Each amount, picked by time left, is stored in Rewardamount and logged; the
    /// cash paid in LevelCash comes from levelCash.
    /// </summary>
    void GiveRewards()
    {
        if (Levels[Current - 1].RewardLevels[Current - 1].RewardInfo.Length > 0)
        {
            for (int a = 0; a < Levels[Current - 1].RewardLevels[Current - 1].RewardInfo.Length; a++)
            {
                Debug.Log("Reward # " + a +"-> " + ( Rewardamount = CalculateRewardAmount(a)) + " " + Levels[Current - 1].RewardLevels[Current - 1].RewardInfo[a].RewardType.ToString());
            }
        }
        else
        {
            Debug.LogError("No rewards have been defined in the inspector !");
        }
    }

    /// <summary>
    /// Waits DelayTime, then CancelInvoke stops GameTimer and any pending delayed instruction
    /// calls. On a loss it shows the failed panel and freezes time; otherwise it starts the win
    /// sequence.
    /// </summary>
    IEnumerator OnLevelStatus()
    {
        yield return new WaitForSeconds(DelayTime);
        CancelInvoke();
        SFX_Elements.CountDown.SetActive(false);
        if (GameManager.Instance.GameStatus == "Loose")
        {
            Game_Elements.LevelFailed.SetActive(true);
            // Both branches send the same analytics event and freeze time; only the interstitial
            // depends on being online on Android or iOS with the RemoveAds preference at 0.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (PlayerPrefs.GetInt("RemoveAds") == 0)
                   {
                    ConsoliAds.Instance.ShowInterstitial(3);
                   }
                }
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level " + GameManager.Instance.CurrentLevel + "Lose");
                Time.timeScale = 0.0f;
            }
            else
            {
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level " + GameManager.Instance.CurrentLevel + "Lose");
                Time.timeScale = 0.0f;
            }
        }
        else
        {
            StartCoroutine(LevelWinDelay());
        }
    }

    /// <summary>
    /// Waits the level's end animation, fades, unlocks progress, then shows the final or normal
    /// complete panel. LevelCash and EnableStar then run side by side. EnableStar freezes time
    /// after about 3.1 s (0.1 s + 3 × 1 s), after LevelCash's 1 s wait has already saved the cash.
    /// </summary>
    IEnumerator LevelWinDelay()
    {
        yield return new WaitForSeconds(Levels[Current-1].endAnimationTime);
        Fader.Instance.FadeIn(1.0f);
        yield return new WaitForSeconds(1);
        Fader.Instance.FadeOut(1.0f);
        UpdateLevel();
        if(Current == PlayableLevels)
        {
             Game_Elements.FinalComplete.SetActive(true);
        }
        else
        {
            Game_Elements.LevelComplete.SetActive(true);
        }
        StartCoroutine(LevelCash());
        StartCoroutine(EnableStar());
    }

    /// <summary>
    /// Finds the percentage of time left and returns the amount from a band whose inclusive
    /// MinTime..MaxTime holds the truncated value. For example, 45 s left of 60 gives 75. A later
    /// matching band overrides an earlier one; with no match, the value from the last call (0 at
    /// first) is returned. Untimed levels keep full LevelTime, so they score 100.
    /// </summary>
    int CalculateRewardAmount(int index)
    {
        
        TimePerct = (LevelTime/(Levels[Current-1].Minutes*60 + Levels[Current-1].Seconds))*100;
        for (int a = 0; a < Levels[Current - 1].RewardLevels.Length; a++)
        {
           
            if((int)TimePerct >= Levels[Current-1].RewardLevels[a].MinTime && (int)TimePerct <= Levels[Current-1].RewardLevels[a].MaxTime)
            {
                reward = Levels[Current-1].RewardLevels[a].RewardInfo[index].RewardAmount;
            }
        
        }
        return reward; 
    }

    /// <summary>
    /// Unlocks the next level only when this is the furthest unlocked one and not the last. For
    /// example, finishing level 3 with saved level 3 stores 4; with saved level 5 nothing changes.
    /// </summary>
    void UpdateLevel()
    {
        if(Current == SaveData.Instance.Level && Current < PlayableLevels)
        {
            SaveData.Instance.Level++;
            VALVOBEX_SaveLoad.SaveProgress();
        }   
    }

    void ShowAds(int id)
    {
    }

    /// <summary>
    /// Always freezes time and pauses all audio. The interstitial shows only when online on Android
    /// or iOS and the RemoveAds preference is 0; ResumeGame undoes both.
    /// </summary>
    public void PauseGame()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {

                if (PlayerPrefs.GetInt("RemoveAds") == 0)
               {
                ConsoliAds.Instance.ShowInterstitial(2);
               }

                
            }
            Time.timeScale = 0.0f;

            AudioListener.pause = true;
        }
        else
        {
            Time.timeScale = 0.0f;

            AudioListener.pause = true;
        }
      
    }
    public void ResumeGame()
    {
        Time.timeScale = 1.0f;

        AudioListener.pause = false;
    }
    /// <summary>
    /// Loads by build index and leaves GameManager.Instance.CurrentLevel unchanged, unlike
    /// NextLevel.
    /// </summary>
    public void RetryLevel()
    {
         Game_Elements.LoadingScreen.SetActive(true);
         SceneManager.LoadScene(4);
    }

    /// <summary>
    /// Raises CurrentLevel before loading, so the next scene's Start reads the new level. The
    /// NextScene enum name must match a scene in the build; on the last level the call does
    /// nothing.
    /// </summary>
    public void NextLevel()
    {
        if(Current != PlayableLevels)
        { 
            GameManager.Instance.CurrentLevel++;
            Game_Elements.LoadingScreen.SetActive(true);
            SceneManager.LoadScene(NextScene.ToString());
        }
    }

    public void MainMenu()
    {
         Game_Elements.LoadingScreen.SetActive(true);
         SceneManager.LoadScene(PreviousScene.ToString());
    }

    /// <summary>
    /// Adds a bonus by selected player: player 1 gets +20%, player 2 +30%, player 3 +50%, others
    /// none. For example, 1000 with player 2 becomes 1300. This changes the Levels entry itself,
    /// then adds it to the saved total after 1 s and saves.
    /// </summary>
    IEnumerator LevelCash()
    {
        if(GameManager.Instance.CurrentPlayer == 1)
        {
            Levels[Current - 1].levelCash += Levels[Current - 1].levelCash * 0.2f;
        }
        else if(GameManager.Instance.CurrentPlayer == 2)
        {
            Levels[Current - 1].levelCash += Levels[Current - 1].levelCash * 0.3f;
        }
        else if(GameManager.Instance.CurrentPlayer == 3)
        {
            Levels[Current - 1].levelCash += Levels[Current - 1].levelCash * 0.5f;
        }
        levelCash.text = " ";
        TotalCash.text = " ";
        levelCash.text = Levels[Current - 1].levelCash.ToString();
        yield return new WaitForSeconds(1);
        SaveData.Instance.Cash = SaveData.Instance.Cash + Levels[Current - 1].levelCash;
        TotalCash.text = SaveData.Instance.Cash.ToString();
        VALVOBEX_SaveLoad.SaveProgress();
    }
    /// <summary>
    /// Lights three stars one second apart, indices 0–2 up to level 5 and 3–5 after that. It then
    /// sends the win event, shows an interstitial under the same conditions as the loss path, and
    /// freezes time.
    /// </summary>
    IEnumerator EnableStar()
    {
        if(GameManager.Instance.CurrentLevel > 5)
        {
            yield return new WaitForSeconds(0.1f); 
            int currentStar = 3;
            while(currentStar <= 5)
            {
                levelCompletionStars[currentStar].SetActive(true);
                yield return new WaitForSeconds(1);
                currentStar ++;
                
            } 
        }
        else
        {
            yield return new WaitForSeconds(0.1f); 
            int currentStar = 0;
            while(currentStar <= 2)
            {
                levelCompletionStars[currentStar].SetActive(true);
                yield return new WaitForSeconds(1);
                currentStar ++;
                
            }
        }

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (PlayerPrefs.GetInt("RemoveAds") == 0)
               {
                ConsoliAds.Instance.ShowInterstitial(4);
               }
            }
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level " + GameManager.Instance.CurrentLevel + "Win");
            Time.timeScale = 0.0f;
        }
        else
        {
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level " + GameManager.Instance.CurrentLevel + "Win");
            Time.timeScale = 0.0f;
        }
    }
    /// <summary>
    /// Doubles the whole saved cash total, not just this level's award. For example, a total of 500
    /// becomes 1000, and it is saved at once.
    /// </summary>
    public void doubleUpCash()
    {
        SaveData.Instance.Cash *= 2;
        TotalCash.text = SaveData.Instance.Cash.ToString();
        VALVOBEX_SaveLoad.SaveProgress();
    }

}

/// <summary>
/// Groups the UI panels and texts the controller turns on and off; Timer is shown only on timed
/// levels.
/// </summary>
[System.Serializable]
public class Game_Dialogues
{
    public GameObject Timer;
    public Text Timer_txt;
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject LevelFailed;
    public GameObject GameExit;
    public GameObject LoadingScreen;
    public GameObject PauseMenu;
    public GameObject HelpScreen;
    public Text InstructionText;
}

[System.Serializable]
public class SFX_Objects
{
    /// <summary>
    /// A sound object turned on and off to start and stop the countdown, unlike the clips below,
    /// which are played once.
    /// </summary>
    public GameObject CountDown;
    public GameObject[] BGMusicLoops;
    public AudioClip LevelCompleteSFX;
    public AudioClip LevelFailedSFX;
}

[System.Serializable]
public class Level_Data
{
    [Header("House")]
    public bool house_1;
    public bool house_2;
    public bool house_3;
    public bool house_4;

    public bool secondPlayer;
    public bool isTimeBased;
    public bool interior;
    public bool GiveReward;

    public GameObject LevelObject;
    /// <summary>
    /// Each entry's FinishPoint is shown in order by ActivateFinishPoint; its Instruction is typed
    /// out by InstructionTextIenumerator.
    /// </summary>
    public Level_Objective[] Objectives;
    public Level_RewardBand[] RewardLevels;

    public Transform SpawnPoint;
    public Transform resetPosition;

    [Header("Level Time")]
    public int Minutes;
    public int Seconds;

    /// <summary>
    /// Seconds LevelWinDelay waits before fading to the complete panel.
    /// </summary>
    public float endAnimationTime;
    public float levelCash;
}

[System.Serializable]
public class Level_Objective
{
    public GameObject FinishPoint;
    public string Instruction;
}

/// <summary>
/// The rewards given when the share of time left, in percent, lies within MinTime..MaxTime.
/// </summary>
[System.Serializable]
public class Level_RewardBand
{
    /// <summary>
    /// Both bounds are inclusive and are compared with the truncated percentage from
    /// CalculateRewardAmount.
    /// </summary>
    public int MinTime;
    public int MaxTime;
    public Level_Reward[] RewardInfo;
}

[System.Serializable]
public class Level_Reward
{
    public RewardType RewardType;
    public int RewardAmount;
}

public enum RewardType
{
    Cash
}
