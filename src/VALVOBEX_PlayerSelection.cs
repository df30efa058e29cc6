/*
 * Drives a character selection screen. One entry of Players is shown at a time, and GetPlayerInfo
 * refreshes the stat bars, lock state and navigation buttons whenever the index changes. A
 * character counts as unlocked when saved cash or the stored "video" count meets its requirement,
 * or when its one-based "CharacterUnlocked" key is 1. The unlock methods and the rewarded-video
 * callback write those keys. PlayLevel loads the game scene asynchronously, and Update mirrors the
 * load progress on a slider.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


using UnityEngine.SceneManagement;
public class VALVOBEX_PlayerSelection : MonoBehaviour
{
    [Header("Scene Selection")]
    public Scenes PreviousScene;
    public Scenes NextScene;


    [Header("UI Elements")]
    public Selection_Elements Selection_UI;

    [Header("Player Attributes")]
    public PlayerAttributes[] Players;

    [Header("Ad Sequence ID")]
    public int SequenceID;


    /// <summary>
    /// Stays null until LevelStart begins loading, so Update leaves the fill bar alone before then.
    /// </summary>
    AsyncOperation async;
    /// <summary>
    /// Index into Players of the shown character. It starts at 0 and is changed only by Previous
    /// and Next.
    /// </summary>
    int current;

    void Start()
    {
        // Undoes any paused time or audio state, so this screen runs and plays sound normally.
        Time.timeScale = 1;
        AudioListener.pause = false;

        Selection_UI.FillBar.value = 0;
        Selection_UI.LoadingScreen.SetActive(false);

        // Save data is created and loaded once per session, guarded by the GameManager flag.
        // GetPlayerInfo below reads SaveData.Instance, so this must come first.
        if (!GameManager.Instance.Initialized)
            InitializeGame();
        GetPlayerInfo();
        ShowAds(SequenceID);

        ConsoliAds.Instance.LoadRewarded(6);
    }
    void InitializeGame()
    {
        SaveData.Instance = new SaveData();
        VALVOBEX_SaveLoad.LoadProgress();
        GameManager.Instance.Initialized = true;
    }
    void ShowAds(int id)
    {

    }

    void Update()
    {
        if (async != null)
        {
            Selection_UI.FillBar.value = async.progress;
            // Unity reports async progress only up to 0.9 before activation, so the bar is snapped
            // to full at that point.
            if (async.progress >= 0.9f)
            {
                Selection_UI.FillBar.value = 1;
            }
        }
    }


    public void VideoStart()
    {
        // Increments and persists the counter in SaveData, which is separate from the "video"
        // PlayerPrefs value used by the unlock check.
        SaveData.Instance.videosCount++;
        VALVOBEX_SaveLoad.SaveProgress();
    }


    void GetPlayerInfo()
    {
        // Only the model and buy button at the current index stay enabled; every other entry is
        // hidden.
        for (int i = 0; i < Players.Length; i++)
        {
            if (i == current)
            {
                Players[i].PlayerObject.SetActive(true);
                if (Players[i].buyBtn)
                {
                    Players[i].buyBtn.SetActive(true);
                }
            }
            else if (i != current)
            {
                Players[i].PlayerObject.SetActive(false);
                if (Players[i].buyBtn)
                {
                    Players[i].buyBtn.SetActive(false);
                }
            }
        }


        // Stats are on a 0–100 scale, and dividing by 100 maps them to Image fill amounts. For
        // example, a Speed of 75 fills 0.75.
        Selection_UI.Speed_Bar.fillAmount = Players[current].Speed / 100f;
        Selection_UI.Handling_Bar.fillAmount = Players[current].Handling / 100f;
        Selection_UI.Acceleration_Bar.fillAmount = Players[current].Acceleration / 100f;



        // Any one of the three tests unlocks the character. For example, with cashRequired 5000
        // and Cash 3000, it is still unlocked if the "video" count reaches videoCountRequired.
        // When all three fail, the cash and video tests are both unmet, so the else branch always
        // runs and locks it.
        if (Players[current].cashRequired <= SaveData.Instance.Cash || Players[current].videoCountRequired <= PlayerPrefs.GetInt("video") || PlayerPrefs.GetInt("CharacterUnlocked" + (current + 1)) == 1)
        {
            Players[current].Locked = false;
            Selection_UI.InfoText.text = string.Empty;
            Selection_UI.PlayBtn.interactable = true;
            rewardedBtn.SetActive(false);
            if (Players[current].buyBtn)
            {
                Players[current].buyBtn.SetActive(false);
            }
        }
        else if (Players[current].cashRequired > SaveData.Instance.Cash || Players[current].videoCountRequired > PlayerPrefs.GetInt("video"))
        {
            Players[current].Locked = true;
            Selection_UI.InfoText.text = Players[current].Info;
            Selection_UI.PlayBtn.interactable = false;
            rewardedBtn.SetActive(true);
            if (Players[current].buyBtn)
            {
                Players[current].buyBtn.SetActive(true);
            }
        }


        // Prev is hidden on the first entry and Next on the last, which keeps Previous and Next
        // from moving current outside the array.
        if (current == 0)
        {
            Selection_UI.PrevBtn.SetActive(false);
            Selection_UI.NextBtn.SetActive(true);
        }
        else if (current == Players.Length - 1)
        {
            Selection_UI.PrevBtn.SetActive(true);
            Selection_UI.NextBtn.SetActive(false);
        }
        else
        {
            Selection_UI.PrevBtn.SetActive(true);
            Selection_UI.NextBtn.SetActive(true);
        }


    }
    public void Previous()
    {
        current--;
        GetPlayerInfo();
    }
    public void Next()
    {
        current++;
        GetPlayerInfo();
    }
    /// <summary>
    /// Each buy method hands a fixed product number to the in-app controller singleton.
    /// </summary>
    public void BuyPlayer1()
    {
        VALVOBEX_InAppController.Instance.BuyInAppProduct(1);
    }
    public void Buyplayer2()
    {
        VALVOBEX_InAppController.Instance.BuyInAppProduct(2);
    }
    public void BuyPlayer3()
    {
        VALVOBEX_InAppController.Instance.BuyInAppProduct(3);
    }
    /// <summary>
    /// Unlocks index 1 and persists it under key number 2, the same one-based key that
    /// GetPlayerInfo checks for that index.
    /// </summary>
    public void Player1Unlock()
    {
        Players[1].Locked = false;
        Selection_UI.InfoText.text = string.Empty;
        Selection_UI.PlayBtn.interactable = true;
        rewardedBtn.SetActive(false);
        Players[1].buyBtn.SetActive(false);
        PlayerPrefs.SetInt("CharacterUnlocked" + (1 + 1), 1);
    }
    public void Player2Unlock()
    {
        Players[2].Locked = false;
        Selection_UI.InfoText.text = string.Empty;
        Selection_UI.PlayBtn.interactable = true;
        rewardedBtn.SetActive(false);
        Players[2].buyBtn.SetActive(false);
        PlayerPrefs.SetInt("CharacterUnlocked" + (2 + 1), 1);

    }
    public void Player3Unlock()
    {
        Players[3].Locked = false;
        Selection_UI.InfoText.text = string.Empty;
        Selection_UI.PlayBtn.interactable = true;
        rewardedBtn.SetActive(false);
        Players[3].buyBtn.SetActive(false);
        PlayerPrefs.SetInt("CharacterUnlocked" + (3 + 1), 1);
    }




    public void PlayLevel()
    {
        // The chosen index is stored for the next scene and saved before loading starts.
        GameManager.Instance.CurrentPlayer = current;
        VALVOBEX_SaveLoad.SaveProgress();
        Players[current].PlayerObject.SetActive(false);
        StartCoroutine(LevelStart());
    }
  IEnumerator LevelStart()
    {
        // Loads build index 4 and shows the loading screen. Update then drives the fill bar from
        // async until the scene activates.
        async = SceneManager.LoadSceneAsync(4);
        Selection_UI.LoadingScreen.SetActive(true);
        yield return async;

    }

    public void BackBtn()
    {
        // The enum member's name is used as the scene name, so the two must match.
        SceneManager.LoadScene(PreviousScene.ToString());
    }

    public GameObject rewardedVideoDialog;
    public GameObject rewardedBtn;


    public void showrewardedVideo()
    {
        rewardedVideoDialog.SetActive(true);
		// The dialog receives the one-based character number, matching the key numbering used
		// elsewhere.
		rewardedVideoDialog.GetComponent<RewardedVideo>().passParameter = current + 1;

    }


    /// <summary>
    /// The argument is overwritten with current + 1, so the view is always credited to the
    /// displayed character. Views are counted per character under "character" plus that number. For
    /// example, if the player object's name from its ninth character on reads 3, the third view
    /// sets that character's unlock key. GetPlayerInfo then refreshes the screen.
    /// </summary>
    public void onRewardedVideoCompleted_CharacterUnlock(int i)
    {
        int j = 0;
        i = current + 1;
        j = PlayerPrefs.GetInt("character" + i);
        j = j + 1;
        PlayerPrefs.SetInt("character" + i, j);
        Debug.Log("here" + i);
        Debug.Log("How Many Times Watched Video  " + PlayerPrefs.GetInt("character" + i) + "  total number of watched videos  " + int.Parse(Players[current].PlayerObject.name.Substring(8)));
        // int.Parse throws if the part of the name after its first eight characters is not an
        // integer.
        if (PlayerPrefs.GetInt("character" + i) >= int.Parse(Players[current].PlayerObject.name.Substring(8)))
        {
            PlayerPrefs.SetInt("video", PlayerPrefs.GetInt("character") + i);
            PlayerPrefs.SetInt("CharacterUnlocked" + i, 1);

        }
        GetPlayerInfo();
    }

}

/// <summary>
/// Groups the screen's UI references so they can be assigned in the Inspector.
/// </summary>
[System.Serializable]
public class Selection_Elements
{
    public Slider FillBar;
    public GameObject LoadingScreen;
    public Image Speed_Bar;
    public Image Handling_Bar;
    public Image Acceleration_Bar;
    public Text InfoText;
    public Button PlayBtn;
    public GameObject PrevBtn;
    public GameObject NextBtn;
}

/// <summary>
/// Per-character setup. Locked is rewritten by GetPlayerInfo each time that character is shown.
/// </summary>
[System.Serializable]
public class PlayerAttributes
{
    public GameObject PlayerObject;
    public GameObject buyBtn;

    [Header("Stats (0 - 100)")]
    public float Speed;
    public float Handling;
    public float Acceleration;

    public bool Locked;
    /// <summary>
    /// Compared with SaveData.Instance.Cash; videoCountRequired is compared with the "video"
    /// PlayerPrefs integer.
    /// </summary>
    public float cashRequired;
    public int videoCountRequired;
    public string Info;
}
