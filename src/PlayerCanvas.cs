/*
 * Gives lazy, scene-wide access to the player UI, and hides or shows it through a CanvasGroup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class PlayerCanvas : MonoBehaviour
{
    static PlayerCanvas _instance;
    public static PlayerCanvas Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerCanvas>();
            }
            return _instance;
        }
    }

    public Transform objectiveContentParent;
    public Text objectiveContent;
    Text[] questObjectiveTexts;
    public CanvasGroup playerUICanvasGroup;

    /// <summary>
    /// Alpha 0 hides the UI and interactable false stops its controls. RearBucket calls this during
    /// its animations.
    /// </summary>
    public void DisablePlayerUI()
    {
        playerUICanvasGroup.alpha = 0;
        playerUICanvasGroup.interactable = false;
    }

    public void EnablePLayerUI()
    {
        playerUICanvasGroup.alpha = 1;
        playerUICanvasGroup.interactable = true;

    }


}
