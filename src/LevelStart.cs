/*
 * Plays a level's opening sequence: an optional intro animation, then a two-portrait dialog whose
 * lines are typed out letter by letter, and a budget that is shown and applied to saved cash. The
 * last step depends on s_Check. LevelStartProcedure passes true, which adds the budget and reveals
 * the dialog's closing child. With false, the budget is taken from cash, item images are listed,
 * and control passes to the second vehicle before the task is reported. The dialog relies on fixed
 * child positions under controller.startInstructionDailog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelStart : MonoBehaviour 
{
	public VALVOBEX_GameController controller;
	public GameObject startAnimation;
	public float startAnimTime;	
	public string senderWords;
	public string receiverWords;
	public Sprite senderSprite;
	public Sprite receiverSprite;
	public string ins;
	public bool camCheck;
	public bool check;
	public Sprite[] objImages;
	public Transform[] camMovePoints;
	public string[] camPointsText;
    public string levelInstruction;
	public float budgetAmount;
	public GameObject totalCash;
	public GameObject budget;
	public bool duplicate = true;

	void Start () 
	{		
	}

	public void LevelStartProcedure()
	{				
		// check is set before the coroutine starts and is cleared only at the end of its s_Check
		// branch.
		check = true;
		StartCoroutine (startAnimDelay (0, senderSprite, receiverSprite, senderWords, receiverWords, check, startAnimTime));
	}

	public IEnumerator startAnimDelay(int num, Sprite s_sprite, Sprite r_sprite, string s_Words, string r_words, bool s_Check, float anim_Time)
	{
		// The HUD stays hidden for the whole sequence and is switched back on only in the
		// s_Check-false branch.
		controller.hud.SetActive (false);
		// With duplicate false, intro child num plays with the instruction text for anim_Time
		// seconds, then a one-second fade hides it.
		if (!duplicate) 
		{
			startAnimation.transform.GetChild (num).gameObject.SetActive (true);
			controller.inGameInsBox.SetActive (true);
			controller.inGameInsBox.transform.GetChild (0).GetComponent <Text> ().text = ins + "";            
			yield return new WaitForSeconds (anim_Time);
			Fader.Instance.FadeIn (1f);
			yield return new WaitForSeconds (1f);
			startAnimation.transform.GetChild (num).gameObject.SetActive (false);
			controller.inGameInsBox.transform.GetChild (0).GetComponent <Text> ().text = " ";
			controller.inGameInsBox.SetActive (false);
			Fader.Instance.FadeOut (1f);
		}
		controller.startInstructionDailog.SetActive (true);
		yield return new WaitForSeconds (1f);
		// One second after the dialog opens, child 1 shows the sender sprite and child 2 the
		// receiver sprite.
		controller.startInstructionDailog.transform.GetChild (1).gameObject.SetActive (true);
		controller.startInstructionDailog.transform.GetChild (1).GetComponent <Image> ().sprite = s_sprite;
		controller.startInstructionDailog.transform.GetChild (2).gameObject.SetActive (true);
		controller.startInstructionDailog.transform.GetChild (2).GetComponent<Image> ().sprite = r_sprite;
		yield return new WaitForSeconds (1f);
		controller.startInstructionDailog.transform.GetChild (3).gameObject.SetActive (true);
		controller.startInstructionDailog.transform.GetChild (3).transform.GetChild(0).GetComponent<Text> ().text = " ";
		yield return new WaitForSeconds (1f);
		// Typing adds one character every 0.05 seconds, so a 40-character line takes about two
		// seconds.
		char[] instructionChar = s_Words.ToCharArray ();
		foreach (char currentChar in instructionChar) 
		{
			controller.startInstructionDailog.transform.GetChild (3).transform.GetChild(0).GetComponent<Text> ().text += currentChar;
			yield return new WaitForSeconds (0.05f);
		}
		budget.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		budget.transform.GetChild (0).GetComponent<Text> ().text = budgetAmount + "";
		// Cash moves by budgetAmount in either direction: with Cash 500 and a budget of 200, true
		// gives 700 and false gives 300. The result is saved before it is displayed.
		if (s_Check) {
			SaveData.Instance.Cash = SaveData.Instance.Cash + budgetAmount;
		} else 
		{			
			SaveData.Instance.Cash = SaveData.Instance.Cash - budgetAmount;
		}		
		VALVOBEX_SaveLoad.SaveProgress();
		totalCash.SetActive (true);
		totalCash.transform.GetChild (0).GetComponent<Text> ().text = SaveData.Instance.Cash + "" ;
		if (!s_Check) 
		{
			// Child 6 must hold at least objImages.Length image slots; each slot is enabled and
			// filled half a second after the previous one.
			for (int a = 0; a < objImages.Length; a++) 
			{
                controller.startInstructionDailog.transform.GetChild(6).GetChild(a).GetComponent<Image>().enabled = true;
				controller.startInstructionDailog.transform.GetChild (6).GetChild (a).GetComponent<Image> ().sprite = objImages [a];
				yield return new WaitForSeconds (0.5f);
			}
		}
		controller.startInstructionDailog.transform.GetChild (4).gameObject.SetActive (true);
		controller.startInstructionDailog.transform.GetChild (4).transform.GetChild(0).GetComponent<Text> ().text = " ";
		yield return new WaitForSeconds (1f);
		char[] instructionChar1 = r_words.ToCharArray ();
		foreach (char currentChar in instructionChar1) 
		{
			controller.startInstructionDailog.transform.GetChild (4).transform.GetChild(0).GetComponent<Text> ().text += currentChar;
			yield return new WaitForSeconds (0.05f);
		}
		if (s_Check) 
		{
			check = false;
			yield return new WaitForSeconds (0.5f);
			controller.startInstructionDailog.transform.GetChild (5).gameObject.SetActive (true);
		}
		else 
		{
			yield return new WaitForSeconds (0.5f);
			// Sprites and texts are cleared so the dialog starts blank if it opens again.
			controller.startInstructionDailog.transform.GetChild (1).GetComponent<Image> ().sprite = null;
			controller.startInstructionDailog.transform.GetChild (2).GetComponent<Image> ().sprite = null;
			controller.startInstructionDailog.transform.GetChild (1).gameObject.SetActive (false);
			controller.startInstructionDailog.transform.GetChild (2).gameObject.SetActive (false);
			controller.startInstructionDailog.transform.GetChild (3).transform.GetChild(0).GetComponent<Text> ().text = " ";
			controller.startInstructionDailog.transform.GetChild (4).transform.GetChild(0).GetComponent<Text> ().text = " ";
			controller.startInstructionDailog.SetActive (false);
			startAnimation.transform.GetChild (2).gameObject.SetActive (true);
			yield return new WaitForSeconds (5f);
			Fader.Instance.FadeIn (1f);
			yield return new WaitForSeconds (2f);
			startAnimation.transform.GetChild (2).gameObject.SetActive (false);				
			// While the screen is faded, the camera, controls and car controller switch to
			// secondPlayer, with a third-person distance of 6 and height of 2.
			controller.PlayerMain = controller.secondPlayer;
			controller.rcc_Cam.GetComponent <RCC_Camera> ().SetPlayerCar (controller.secondPlayer);		
			controller.rcc_Cam.GetComponent <RCC_Camera> ().TPSDistance = 6;
			controller.rcc_Cam.GetComponent <RCC_Camera> ().TPSHeight = 2;
			controller.rcc_Cam.SetActive (true);
			controller.rcc_Controls.SetActive (true);
			controller.secondPlayer.GetComponent <RCC_CarControllerV3> ().enabled = true;				
			controller.PlayerMain = controller.secondPlayer;
			GameManager.Instance.TaskComplete ();
			Fader.Instance.FadeOut (1f);
            controller.hud.SetActive(true);
			// The map is pointed at the new PlayerMain so it follows the second vehicle.
			FindObjectOfType<MapCanvasController>().playerTransform = controller.PlayerMain.transform;
			controller.inGameInsBox.SetActive (true);
			controller.inGameInstructions.text = "Take Your Interior";
			// Invoke finds the method by its name, so renaming HideInstruction stops the text from
			// being hidden after four seconds.
			Invoke ("HideInstruction", 4f);
		}
	}

	void HideInstruction()
	{
		controller.inGameInstructions.text = " ";
		controller.inGameInsBox.SetActive (false);
	}
}
