/*
 * Tests the vehicle selection screen: browsing four vehicles with Next and Prev, the stat bars and
 * lock text of each, and the buy and rewarded buttons of locked vehicles. It also covers unlocking
 * by saved cash, video views, a saved flag or a paid purchase, and loading gameplay with the
 * chosen vehicle. Each test sets PlayerPrefs before calling Launch, since the save is read at
 * start. AssertVehicle checks the whole screen for one index in a single call.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTestHelpers;

public class SelectionTests : TestBase
{
    /// <summary>
    /// Checks that exactly one of the four garage models is shown and that the bars match to three
    /// decimals. An empty lockInfo means unlocked: Play enabled, and the rewarded and buy buttons
    /// hidden. Prev is hidden on the first vehicle and Next on the last.
    /// </summary>
    static void AssertVehicle(int index, float speed, float handling, float acceleration, string lockInfo)
    {
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i == index, Shown("Garage/Vehicle_" + i));
        }
        Assert.Equal(speed, GameHost.Find("SpeedBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(handling, GameHost.Find("HandlingBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(acceleration, GameHost.Find("AccelerationBar").GetComponent<Image>().fillAmount, 3);
        bool locked = lockInfo != "";
        Assert.Equal(lockInfo, TextOf("InfoText"));
        Assert.Equal(!locked, Interactable("PlayBtn"));
        Assert.Equal(locked, Shown("RewardedBtn"));
        Assert.Equal(index != 0, Shown("PrevBtn"));
        Assert.Equal(index != 3, Shown("NextBtn"));
        // Buy buttons exist only for vehicles 1 to 3, with their names exactly as they stand here;
        // vehicle 0 has none.
        string[] buy = { "BuyPlayer1", "Buyplayer2", "BuyPlayer3" };
        for (int i = 1; i < 4; i++)
        {
            // Only the buy button of the shown vehicle appears, and only while that vehicle is
            // locked.
            Assert.Equal(locked && i == index, Shown(buy[i - 1]));
        }
    }

    // Job 1.
    [Fact]
    public void NextAndPreviousShowOneVehicleWithItsBarsLockAndButtons()
    {
        Launch();
        AssertVehicle(0, 0.5f, 0.6f, 0.4f, "");
        Play("click NextBtn");
        AssertVehicle(1, 0.6f, 0.55f, 0.55f, "Vehicle 1: 5000 cash or 1 video");
        // Two clicks move from vehicle 1 to vehicle 3, skipping the check on vehicle 2.
        Play("click NextBtn", "click NextBtn");
        AssertVehicle(3, 0.85f, 0.8f, 0.75f, "Vehicle 3: 20000 cash or 3 videos");
        Play("click PrevBtn");
        AssertVehicle(2, 0.7f, 0.65f, 0.6f, "Vehicle 2: 10000 cash or 2 videos");
        Play("click PrevBtn", "click PrevBtn");
        AssertVehicle(0, 0.5f, 0.6f, 0.4f, "");
    }

    // Job 2.
    [Fact]
    public void PlayLoadsGamePlayWithTheChosenVehicleAndBackLoadsThePreviousScene()
    {
        Launch();
        Play("click BackBtn");
        Assert.True(Shown("MainMenuScene"));
        Assert.False(Shown("PlayerSelection"));

        // This saved flag unlocks vehicle 1, so Play can be pressed after a single Next.
        PlayerPrefs.SetInt("CharacterUnlocked2", 1);
        Launch();
        Play("click NextBtn");
        // The press as the host makes it, looked at before the frame that loads the scene.
        GameHost.Find("PlayBtn").GetComponent<Button>().onClick.Invoke();
        // The loading bar appears at once and the garage is already hidden, before the next frame
        // loads gameplay.
        Assert.True(Shown("LoadingScreen/FillBar"));
        Assert.False(Shown("Garage/Vehicle_1"));
        Play("wait 0.5");
        Assert.False(Shown("PlayerSelection"));
        Assert.Equal(1, GameManager.Instance.CurrentPlayer);
        Assert.Equal("LEVEL 1", TextOf("LevelText"));
        Assert.True(Shown("Truck/Bodies/Body_1"));
        Assert.False(Shown("Truck/Bodies/Body_0"));
    }

    // Job 3.
    [Fact]
    public void RewardedViewsCountPerVehicleAndUnlockAtTheNumberInItsName()
    {
        Launch();
        // Vehicle 2 needs two videos. One watch leaves it locked even after browsing away and
        // back, which proves the count is kept rather than reset.
        Play("click NextBtn", "click NextBtn", "click RewardedBtn");
        Assert.True(Shown("RewardedVideoDialog/Watch"));
        Play("click Watch", "wait 0.5");
        Assert.False(Shown("RewardedVideoDialog"));
        Play("click PrevBtn", "click NextBtn");
        Assert.False(Interactable("PlayBtn"));

        Play("click RewardedBtn", "click Watch", "wait 0.5");
        Assert.True(Interactable("PlayBtn"));
        Assert.False(Shown("RewardedBtn"));
        Assert.Equal("", TextOf("InfoText"));
        Assert.Equal(2, PlayerPrefs.GetInt("videosCount"));

        // Vehicle_1's count is its own: the two views went to Vehicle_2.
        Play("click PrevBtn");
        Assert.False(Interactable("PlayBtn"));
    }

    // Job 4.
    [Theory]
    [InlineData(1, "BuyPlayer1")]
    [InlineData(2, "Buyplayer2")]
    [InlineData(3, "BuyPlayer3")]
    public void BuyUnlocksOnlyOnAPaidAnswerAndTheUnlockIsRemembered(int vehicle, string buy)
    {
        Launch();
        for (int i = 0; i < vehicle; i++)
        {
            Play("click NextBtn");
        }
        Play("click " + buy);
        Assert.False(Interactable("PlayBtn"));
        Assert.True(Shown(buy));

        // The first press was answered as unpaid and changed nothing. From here the store answers
        // as paid, so the same press unlocks the vehicle.
        AppStore.answerPaid = true;
        Play("click " + buy);
        Assert.True(Interactable("PlayBtn"));
        Assert.False(Shown(buy));
        Assert.False(Shown("RewardedBtn"));
        Assert.Equal("", TextOf("InfoText"));

        // Browsing away and back rebuilds the screen, so an unlock that was not stored would show
        // as locked again.
        for (int i = 0; i < vehicle; i++)
        {
            Play("click PrevBtn");
        }
        for (int i = 0; i < vehicle; i++)
        {
            Play("click NextBtn");
        }
        Assert.True(Interactable("PlayBtn"));
        Assert.False(Shown(buy));
    }

    /// <summary>
    /// The rows for vehicle 1: exactly 5000 saved cash unlocks it; 4999 cash with 98 saved views
    /// does not; 99 views with no cash do; and the saved flag alone does.
    /// </summary>
    [Theory]
    [InlineData(5000f, 0, 0, true)]
    [InlineData(4999f, 98, 0, false)]
    [InlineData(0f, 99, 0, true)]
    [InlineData(0f, 0, 1, true)]
    public void VehicleUnlocksBySavedCashViewsOrFlag(float cash, int views, int flag, bool unlocked)
    {
        PlayerPrefs.SetFloat("Cash", cash);
        PlayerPrefs.SetInt("video", views);
        PlayerPrefs.SetInt("CharacterUnlocked2", flag);
        Launch();
        Play("click NextBtn");
        Assert.Equal(unlocked, Interactable("PlayBtn"));
        Assert.Equal(!unlocked, Shown("RewardedBtn"));
        Assert.Equal(!unlocked, Shown("BuyPlayer1"));
        Assert.Equal(unlocked ? "" : "Vehicle 1: 5000 cash or 1 video", TextOf("InfoText"));
    }

    /// <summary>
    /// The save is read at launch: Cash comes from PlayerPrefs, while the absent Level and
    /// videosCount keys keep 1 and 0. After loading gameplay the same object must still be the
    /// instance.
    /// </summary>
    [Fact]
    public void SaveIsLoadedOnceAndMissingKeysKeepTheDefaults()
    {
        PlayerPrefs.SetFloat("Cash", 700);
        Launch();
        SaveData loaded = SaveData.Instance;
        Assert.Equal(700f, loaded.Cash);
        Assert.Equal(1, loaded.Level);
        Assert.Equal(0, loaded.videosCount);
        Play("click PlayBtn", "wait 0.5");
        Assert.Same(loaded, SaveData.Instance);
    }
}
