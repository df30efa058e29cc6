/*
 * Drives the gameplay scene end to end through the host, as a player would. Each test enters a
 * level with EnterLevel, which can pick a vehicle with Next and adjust the controller before its
 * scripts start. It then feeds timed Play actions and reads back shown objects, texts, saved
 * PlayerPrefs and ad impression counts. PlayerPrefs set before EnterLevel act as the player's
 * earlier save. Assertions placed between waits pin each event to a time window, so changing a
 * level's timing breaks them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTestHelpers;

public class GamePlayTests : TestBase
{
    /// <summary>
    /// Builds one reward band holding a single reward of the given amount. The theory below passes
    /// three bands in order, and the controller's choice among them is read back from its logged
    /// reward.
    /// </summary>
    static Level_RewardBand Band(int min, int max, int amount)
    {
        Level_RewardBand band = new Level_RewardBand();
        band.MinTime = min;
        band.MaxTime = max;
        Level_Reward reward = new Level_Reward();
        reward.RewardAmount = amount;
        band.RewardInfo = new[] { reward };
        return band;
    }

    /// <summary>
    /// Steps one frame at a time until the level timer shows the text (at most the given seconds).
    /// </summary>
    static void WaitForTimer(string text, float seconds)
    {
        // Each step advances 0.034 s, so `seconds * 30` steps cover slightly more game time than
        // asked (25 gives 750 steps, about 25.5 s). Stepping in small increments and checking
        // after each one keeps a one-second label such as "00:15" from being skipped. The loop
        // exits as soon as the text matches, so the assert after it only fails if the text never
        // appeared in time.
        for (int i = 0; i < seconds * 30 && TextOf("TimerText") != text; i++)
        {
            Play("wait 0.034");
        }
        Assert.Equal(text, TextOf("TimerText"));
    }

    // Job 5.
    [Fact]
    public void LevelStartsWithItsHouseLevelVehicleInstructionAndFirstFinishPoint()
    {
        EnterLevel(1);
        Assert.True(Shown("House_1"));
        Assert.False(Shown("House_2"));
        Assert.True(Shown("Level_1"));
        Assert.False(Shown("Level_3"));
        Assert.True(Shown("Truck"));
        Assert.False(Shown("PlayerCar"));
        // Vehicle 0 must appear exactly at the level's spawn point, not merely near it.
        Assert.Equal(GameHost.Find("Level_1/SpawnPoint").transform.position, GameHost.Find("Truck").transform.position);
        Assert.Equal("LEVEL 1", TextOf("LevelText"));
        Assert.Equal("Drive to the parking point, then paint the wall.", TextOf("InstructionBox/Panel/Instruction"));
        Assert.True(Shown("Level_1/ParkingPoint"));
        Assert.False(Shown("Level_1/PaintWall"));
        Assert.True(Shown("MiniMap"));
        Play("wait 0.1");
        // After only 0.1 s the display already reads 01:59, so fractions of a second are dropped
        // from the seconds shown.
        Assert.Equal("01:59", TextOf("TimerText"));
        // The continue button is hidden at 1.9 s and shown at 2.1 s, so it must appear between
        // those two times.
        Play("wait 1.8");
        Assert.False(Shown("InstructionBox/Continue"));
        Play("wait 0.2");
        Assert.True(Shown("InstructionBox/Continue"));
        Play("click Continue");
        Assert.False(Shown("InstructionBox"));
    }

    // Job 6.
    [Fact]
    public void SecondPlayerLevelPaysTheBudgetVisitsWithTheCameraThenStartsTheCar()
    {
        // The budget is added to this saved cash: 300 + 5000 = 5300, both on screen and in
        // PlayerPrefs.
        PlayerPrefs.SetFloat("Cash", 300);
        EnterLevel(2);
        Assert.True(Shown("House_2"));
        Assert.Equal("A client needs a furnished house. Take the call.", TextOf("InstructionBox/Panel/Instruction"));
        // 2.1 s brings up the continue button, and the following 11 s let the phone call finish
        // before the budget is checked.
        Play("wait 2.1", "click Continue", "wait 11");
        Assert.Equal("5000", TextOf("BudgetBox/BudgetText"));
        Assert.Equal("5300", TextOf("CashBox/CashText"));
        Assert.Equal(5300f, PlayerPrefs.GetFloat("Cash"));
        Assert.Equal(new Vector3(60, 0, 40), GameHost.Find("InteriorTruck").transform.position);

        // The camera tour runs on fixed timings: the first caption at 0.5 s, the second by 2.5 s,
        // and control passes to the driving camera by 4.5 s.
        Play("click DialogContinue", "wait 0.5");
        Assert.True(Shown("VisitorCamera"));
        Assert.Equal("This is the client's house", TextOf("InGameInstruction"));
        Play("wait 2");
        Assert.Equal("Pick up the interior at the warehouse", TextOf("InGameInstruction"));
        Play("wait 2");
        Assert.False(Shown("VisitorCamera"));
        Assert.True(Shown("RCCCamera"));
        Assert.True(Shown("RCCControls"));
        // The leading space is part of the expected text.
        Assert.Equal(" Go To Warehouse", TextOf("InGameInstruction"));
        Assert.Equal("PlayerCar", GameHost.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar.name);
        Assert.Equal("LEVEL 2", TextOf("LevelText"));
        Assert.True(Shown("Level_2/Warehouse"));
        Assert.False(Shown("MiniMap"));
    }

    // Job 7.
    [Fact]
    public void EachTaskShowsTheNextFinishPointUnderTheArrowAndTheLastWins()
    {
        EnterLevel(1);
        Play("wait 2", "click Continue", "move Truck 0 0 30", "wait 3");
        Assert.False(Shown("Level_1/ParkingPoint"));
        Assert.True(Shown("Level_1/PaintWall"));
        Transform arrow = GameHost.Find("Truck/Arrow").transform;
        Vector3 toWall = GameHost.Find("PaintWall").transform.position - arrow.position;
        // Dividing the dot product by the distance gives the cosine of the angle between the
        // arrow's forward direction and the wall. Requiring more than 0.999 keeps the arrow within
        // about 2.6 degrees of the wall.
        Assert.True(Vector3.Dot(arrow.forward, toWall) / toWall.magnitude > 0.999f);
        Assert.False(Shown("LevelComplete"));

        Play("move Truck 20 0 30", "click PaintBtn", "wait 11");
        Assert.False(Shown("Level_1/PaintWall"));
        Assert.True(Shown("LevelComplete"));
    }

    // Job 8.
    [Fact]
    public void WinPaysTheBandAndLevelCashWithBonusUnlocksTheNextLevelAndShowsStars()
    {
        PlayerPrefs.SetFloat("Cash", 5000);
        EnterLevel(1, 1);
        string log = WinLevelOne();
        Assert.Contains("Reward # 0-> 300 Cash", log);
        Assert.True(Shown("LevelComplete/Title"));
        Assert.False(Shown("FinalComplete"));
        // Vehicle 1 earns 1200 for the level, and the saved total is the starting 5000 plus that
        // 1200.
        Assert.Equal("1200", TextOf("LevelCash"));
        Assert.Equal("6200", TextOf("TotalCash"));
        Assert.Equal(6200f, PlayerPrefs.GetFloat("Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // Exactly the first three of the six stars are shown.
        for (int i = 1; i <= 6; i++)
        {
            Assert.Equal(i <= 3, Shown("Stars/Star_" + i));
        }
        Assert.False(Shown("BGMusic"));
        Assert.Equal(1, Impressions(4));
        Assert.Equal(0f, Time.timeScale);
    }

    // Job 9.
    [Fact]
    public void TimerCountsDownTurnsRedInTheLastFifteenSecondsAndLosesAtZero()
    {
        EnterLevel(3);
        Play("wait 0.1");
        Assert.Equal("00:39", TextOf("TimerText"));
        // At 00:16 the timer is still not red and no countdown is shown; one second later both
        // change, so 15 is the first red value.
        WaitForTimer("00:16", 25);
        Assert.NotEqual(Color.red, GameHost.Find("TimerText").GetComponent<Text>().color);
        Assert.False(Shown("CountDown"));
        WaitForTimer("00:15", 1.1f);
        Assert.Equal(Color.red, GameHost.Find("TimerText").GetComponent<Text>().color);
        Assert.True(Shown("CountDown"));
        WaitForTimer("00:01", 15);
        Assert.True(Shown("CountDown"));
        Assert.False(Shown("LevelFailed"));
        WaitForTimer("00:00", 1.1f);
        Assert.False(Shown("CountDown"));
        // The failed screen follows within 1.1 s after the timer reaches zero, and the lost level
        // is never marked as won.
        Play("wait 1.1");
        Assert.True(Shown("LevelFailed/Title"));
        Assert.False(Shown("LevelComplete"));
        Assert.Equal(1, Impressions(3));
        Assert.Equal(0f, Time.timeScale);
        // With timeScale at 0 the timer stays at 00:00. The saved level stays at its default of 1
        // because a loss unlocks nothing.
        Play("wait 2");
        Assert.Equal("00:00", TextOf("TimerText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 1));
    }

    // Job 10.
    [Fact]
    public void PauseFreezesAndShowsInterstitialTwoHelpResetPositionAndDoubleCash()
    {
        EnterLevel(1);
        Play("wait 2.1", "click Continue", "click Pause");
        Assert.True(Shown("PauseMenu/Title"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        string frozen = TextOf("TimerText");
        // Three seconds of waiting while paused must leave the timer text unchanged.
        Play("wait 3");
        Assert.Equal(frozen, TextOf("TimerText"));
        Assert.Equal(1, Impressions(2));
        Play("click Resume", "wait 1.1");
        Assert.False(Shown("PauseMenu"));
        Assert.False(AudioListener.pause);
        Assert.NotEqual(frozen, TextOf("TimerText"));

        // The help box freezes the game by itself.
        Play("click Help");
        Assert.True(Shown("HelpBox/Title"));
        Assert.Equal(0f, Time.timeScale);
        Play("click CloseHelp");
        Assert.False(Shown("HelpBox"));
        Assert.Equal(1f, Time.timeScale);

        // The truck is moved away first, so the check proves that the reset moved it back to the
        // level's reset point.
        Play("move Truck 7 0 50", "click ResetPosition");
        Assert.Equal(GameHost.Find("Level_1/ResetPoint").transform.position, GameHost.Find("Truck").transform.position);

        WinLevelOne();
        // With vehicle 0 and no saved cash, the win pays 1000, and watching the video doubles both
        // the shown total and the saved total to 2000.
        Assert.Equal("1000", TextOf("TotalCash"));
        Play("click DoubleCash");
        Assert.True(Shown("RewardedVideoBox/Watch"));
        Play("click Watch", "wait 0.5");
        Assert.False(Shown("RewardedVideoBox"));
        Assert.Equal("2000", TextOf("TotalCash"));
        Assert.Equal(2000f, PlayerPrefs.GetFloat("Cash"));
    }

    /// <summary>
    /// With 1000 minutes of time, the few seconds played leave 99 percent, and the last band that
    /// holds 99 wins. Row 1: only 99–100 holds it, giving 300. Row 2: 0–99 holds it at its upper
    /// bound, giving 100. Row 3: all three bands hold it, and the last one gives 100. Row 4: no
    /// band holds it, giving 0.
    /// </summary>
    [Theory]
    [InlineData(new[] { 0, 98, 100, 99, 100, 300, 101, 200, 900 }, 300)]
    [InlineData(new[] { 0, 99, 100, 100, 100, 300, 101, 200, 900 }, 100)]
    [InlineData(new[] { 0, 100, 300, 50, 100, 200, 90, 99, 100 }, 100)]
    [InlineData(new[] { 0, 10, 100, 11, 20, 200, 21, 30, 300 }, 0)]
    public void RewardIsTheLastBandHoldingThePercentOfTimeLeftBoundsIncluded(int[] bands, int reward)
    {
        // 1000 minutes: the few seconds played leave 99 percent.
        EnterLevel(3, 0, gc =>
        {
            // Levels is zero-based, so index 2 is level 3.
            gc.Levels[2].Minutes = 1000;
            gc.Levels[2].RewardLevels = new[] { Band(bands[0], bands[1], bands[2]), Band(bands[3], bands[4], bands[5]), Band(bands[6], bands[7], bands[8]) };
        });
        Assert.Contains("Reward # 0-> " + reward + " Cash", WinLevelThree());
    }

    /// <summary>
    /// Row 1 replays level 3 while level 4 is already saved, so the normal complete screen shows
    /// and the save stays at 4. Row 2 makes level 3 the last playable level, so the final screen
    /// shows and the save stays at 3.
    /// </summary>
    [Theory]
    [InlineData(4, 15, "LevelComplete/Title")]
    [InlineData(3, 3, "FinalComplete/Title")]
    public void WinUnlocksNothingWhenReplayingAnOlderLevelOrOnTheLastPlayable(int saved, int playable, string screen)
    {
        PlayerPrefs.SetInt("Level", saved);
        EnterLevel(3, 0, gc => gc.PlayableLevels = playable);
        WinLevelThree();
        Assert.True(Shown(screen));
        Assert.Equal(saved, PlayerPrefs.GetInt("Level"));
    }

    /// <summary>
    /// Level 1 pays 1300 with vehicle 2 and 1500 with vehicle 3, each added to the 20000 saved
    /// before entering.
    /// </summary>
    [Theory]
    [InlineData(2, "1300", "21300")]
    [InlineData(3, "1500", "21500")]
    public void LevelCashCarriesTheVehicleBonus(int vehicle, string levelCash, string total)
    {
        PlayerPrefs.SetFloat("Cash", 20000);
        EnterLevel(1, vehicle);
        WinLevelOne();
        Assert.Equal(levelCash, TextOf("LevelCash"));
        Assert.Equal(total, TextOf("TotalCash"));
    }

    [Theory]
    [InlineData("LevelComplete/Next", "House_2", 2)]
    [InlineData("LevelComplete/Retry", "House_1", 1)]
    [InlineData("LevelComplete/MainMenu", "MainMenuScene", 1)]
    public void EndButtonsLoadTheRightScene(string button, string shown, int level)
    {
        EnterLevel(1);
        WinLevelOne();
        // The 0.1 s wait lets the frame that loads the chosen scene run before it is checked.
        Play("click " + button, "wait 0.1");
        Assert.True(Shown(shown));
        Assert.False(Shown("LevelComplete"));
        Assert.Equal(level, GameManager.Instance.CurrentLevel);
    }
}
