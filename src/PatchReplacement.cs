/*
 * The first time the player enters the trigger, swaps the existing patch for its replacement and
 * hides the stones if any are set. It also raises a saved completion counter shown on a slider and
 * reports the task.
 */
using UnityEngine;
public class PatchReplacement : MonoBehaviour 
{
    public bool once;
    public GameObject existingPatch;
    public GameObject replacingPatch;
    public int missionCompletionMaxValue;
    public GameObject stones;
    public UnityEngine.UI.Slider missionCompletionBar;
   
    void Start() 
    {
        once = true;
        print(FindObjectOfType<VALVOBEX_GameController>().ObjectivesLeft);
        missionCompletionBar.maxValue = missionCompletionMaxValue;
        if (PlayerPrefs.GetInt("mc_Value") == 0)
        {
            PlayerPrefs.SetInt("mc_Value", 0);
            PlayerPrefs.Save();
        }                
	}	

	void OnTriggerEnter(Collider other)
    {
		// once is cleared on the first entry and not reset in this class, so later entries do
		// nothing.
		if (other.gameObject.tag == "Player" && once == true) 
        {
			once = false;
			// The counter rises only while it is 7 or less, so it stops at 8 whatever
			// missionCompletionMaxValue is.
			if (PlayerPrefs.GetInt ("mc_Value") <= 7) {
				PlayerPrefs.SetInt ("mc_Value", PlayerPrefs.GetInt ("mc_Value") + 1);
				PlayerPrefs.Save ();
				missionCompletionBar.value = PlayerPrefs.GetInt ("mc_Value");
			}
			if (stones) {
                stones.SetActive(false);					
			}
			existingPatch.SetActive (false);
            replacingPatch.SetActive(true);
            GameManager.Instance.TaskComplete();
        }
    }
} 
