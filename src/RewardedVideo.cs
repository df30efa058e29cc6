using UnityEngine;

/// <summary>
/// The rewarded video dialog. While it is open it waits for ConsoliAds' reward and hands it to a
/// vehicle unlock, an interior item unlock or the cash double-up.
/// </summary>
public class RewardedVideo : MonoBehaviour
{
    public int passParameter;
    public bool isInteriorUnlock;

    public delegate void VideoAdCompleted();
    public static event VideoAdCompleted onVideoAdCompletedItemUnlock;

    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
    }

    public void WatchVideo()
    {
        ConsoliAds.Instance.ShowRewardedVideo(6);
        VALVOBEX_PlayerSelection selection = FindObjectOfType<VALVOBEX_PlayerSelection>();
        if (selection != null)
        {
            selection.VideoStart();
        }
    }

    void onRewardedVideoAdCompleted()
    {
        if (passParameter != 0)
        {
            FindObjectOfType<VALVOBEX_PlayerSelection>().onRewardedVideoCompleted_CharacterUnlock(passParameter);
        }
        else if (onVideoAdCompletedItemUnlock != null)
        {
            isInteriorUnlock = true;
            onVideoAdCompletedItemUnlock();
        }
        else
        {
            FindObjectOfType<VALVOBEX_GameController>().doubleUpCash();
        }
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
