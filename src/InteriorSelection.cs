/*
 * Lets the player pick one of several interior items for a spot, previewing the pick and locking
 * later items behind counts of watched rewarded videos. Start fills the buttons with sprites and
 * sends each tap to SelectObject. SelectObject either previews the item or, when isObjectAlow
 * refuses it, stores that item's PlayerPrefs key and opens the video dialog. The video event then
 * adds one to that key's counter. Done fixes the choice by tagging the items' parents, shows the
 * reward text and runs Complete, which can move the player to the next room before the task is
 * reported.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InteriorSelection : MonoBehaviour {		
	public string interiorText;
	public string rewardText;
	public GameObject[] selctionBtns;	
	public GameObject doneBtn;
	public GameObject[] interiorObjects;	
	public bool nextRoom;
	public Transform nextPosition;
	public GameObject joy;
	public Sprite[] objSprite;
	public Transform effectPos;
	public bool isLocked;
    public GameObject rewardedVideoDialog;

	int length;
	private int interiorobjectVal;

    private string playerPrefsStringVerify = string.Empty;

	void Start () 
	{
		// Each button takes the sprite at its own index, so objSprite needs at least as many
		// entries as selctionBtns.
		for (int i = 0; i < selctionBtns.Length; i++) 
		{
			selctionBtns [i].SetActive (true);
			selctionBtns [i].GetComponent<Image> ().sprite = objSprite [i];
		}		
		// Listeners are wired by hand for indexes 0 to 5, so selctionBtns must hold at least six
		// buttons. Each one passes its own index to SelectObject.
		selctionBtns[0].GetComponent<Button>().onClick.AddListener(()=>{gameObject.GetComponent<InteriorSelection>().SelectObject(0);});
		selctionBtns[1].GetComponent<Button>().onClick.AddListener(()=>{gameObject.GetComponent<InteriorSelection>().SelectObject(1);});
		selctionBtns[2].GetComponent<Button>().onClick.AddListener(()=>{gameObject.GetComponent<InteriorSelection>().SelectObject(2);});
		selctionBtns[3].GetComponent<Button>().onClick.AddListener(()=>{gameObject.GetComponent<InteriorSelection>().SelectObject(3);});
		selctionBtns[4].GetComponent<Button>().onClick.AddListener(()=>{gameObject.GetComponent<InteriorSelection>().SelectObject(4);});
		selctionBtns[5].GetComponent<Button>().onClick.AddListener(()=>{gameObject.GetComponent<InteriorSelection>().SelectObject(5);});
          		
        FindObjectOfType<VALVOBEX_GameController>().interiorObjectText.SetActive(true);
        FindObjectOfType<VALVOBEX_GameController>().interiorObjectText.GetComponent<Text>().text = interiorText + "";
		doneBtn.GetComponent<Button> ().onClick.AddListener (Done);
	}

	/// <summary>
	/// Clears and hides the game controller's shared instruction text; SelectObject calls it on
	/// each accepted pick.
	/// </summary>
	public void Text()
	{		
		FindObjectOfType<VALVOBEX_GameController>().interiorObjectText.GetComponent<Text>().text = " ";
        FindObjectOfType<VALVOBEX_GameController>().interiorObjectText.SetActive(false);
	}

	public void SelectObject(int objNum)
	{
		if (isObjectAlow (objNum)) 
		{
			// Once Done has tagged the parent "Done", taps on items are ignored and the choice
			// stays fixed.
			if (interiorObjects [objNum].transform.parent.gameObject.tag != "Done") {
				Text ();
				doneBtn.SetActive (true);
				// Everything is hidden first so only the new pick shows: switching from item 2 to
				// item 4 leaves just item 4 visible.
				foreach (GameObject go in interiorObjects) {
					go.SetActive (false);				
				}
				interiorObjects [objNum].SetActive (true);
				joy.transform.position = interiorObjects [objNum].transform.position;
				joy.transform.rotation = interiorObjects [objNum].transform.rotation;
				if (interiorObjects [objNum].GetComponent <InteriorEffect> ()) {
					// Random.Range with int bounds excludes the maximum, so the effect receives a
					// value from 1 to 4.
					interiorObjects [objNum].GetComponent <InteriorEffect> ().ApplyEffect (Random.Range (1, 5), interiorObjects [objNum]);				
				}
				joy.GetComponent <ParticleSystem> ().Play ();
			}		
		} else
		{
            // Removing before adding keeps a single subscription even after several taps on locked
            // items, so one finished video adds exactly one to the counter.
            RewardedVideo.onVideoAdCompletedItemUnlock -= onItemUnockVideoCompletedEvent;
            RewardedVideo.onVideoAdCompletedItemUnlock += onItemUnockVideoCompletedEvent;
            // This key matches the one getLastSavedValue reads, so the counter raised after the
            // video is the same one the unlock check compares.
            playerPrefsStringVerify = "Level" + GameManager.Instance.CurrentLevel + interiorObjects[0].transform.parent.name + "Item" + objNum;
            rewardedVideoDialog.SetActive(true);
        }
	}

	void ButtonAct()
	{
		if (GameManager.Instance.CurrentPlayer == 0) 
		{
			for (int i = 0; i < 3; i++) 
			{
				selctionBtns [i].GetComponent<Button> ().interactable = true;
			}
		} 

		else if (GameManager.Instance.CurrentPlayer == 1) 
		{
			for (int i = 0; i < 4; i++) 
			{
				selctionBtns [i].GetComponent<Button> ().interactable = true;
			}
		} 

		else if (GameManager.Instance.CurrentPlayer == 2) 
		{
			for (int i = 0; i < 5; i++) 
			{
				selctionBtns [i].GetComponent<Button> ().interactable = true;
			}
		} 

		else if (GameManager.Instance.CurrentPlayer == 3) 
		{
			for (int i = 0; i < 6; i++) 
			{
				selctionBtns [i].GetComponent<Button> ().interactable = true;
			}
		} 
	}

	public void Done()
	{
		// The loop indexes interiorObjects with the button count, so interiorObjects must be at
		// least as long as selctionBtns.
		for (int i = 0; i < selctionBtns.Length; i++) 
		{
			selctionBtns [i].SetActive (false);
			interiorObjects [i].gameObject.transform.parent.gameObject.tag = "Done";
		}
		doneBtn.SetActive (false);        
        FindObjectOfType<VALVOBEX_GameController>().interiorObjectText.SetActive(true);
        FindObjectOfType<VALVOBEX_GameController>().interiorObjectText.GetComponent<Text>().text = rewardText + "";
		StartCoroutine (Complete ());
	}

	IEnumerator Complete()
	{    		
		// With nextRoom set, the fade hides the move: FadeIn, a two-second wait, PlayerMain placed
		// at nextPosition, then FadeOut.
		if (nextRoom) 
		{
			Fader.Instance.FadeIn (1f);
			yield return new WaitForSeconds (2f);
			FindObjectOfType<VALVOBEX_GameController> ().PlayerMain.transform.position = nextPosition.position;
			FindObjectOfType<VALVOBEX_GameController> ().PlayerMain.transform.rotation = nextPosition.rotation;
			Fader.Instance.FadeOut (1f);
		}
		yield return new WaitForSeconds (1f);				
		// In both cases the task is reported one second after the reward text appears.
		GameManager.Instance.TaskComplete ();
	}

	/// <summary>
	/// An item is free when its index is within the player's base range: up to 2, 3 or 4 for
	/// CurrentPlayer 0, 1 or 2, and every item for 3. Past that range it needs at least its index
	/// minus 2 saved watches, so for CurrentPlayer 0 item 3 needs one and item 5 needs three. Any
	/// other CurrentPlayer value refuses every item.
	/// </summary>
	bool isObjectAlow(int ObjNo)
	{
		if (GameManager.Instance.CurrentPlayer == 0) 
		{			
			if (ObjNo > 2 && getLastSavedValue (ObjNo) < ObjNo - 2) 
			{				
				return false;
			} 
			return true;
		} 
		else if (GameManager.Instance.CurrentPlayer == 1) 
		{			
			if (ObjNo > 3 && getLastSavedValue (ObjNo) < ObjNo - 2) 
			{				
				return false;
			}
			return true;
		}
		else if (GameManager.Instance.CurrentPlayer == 2) 
		{			
			if (ObjNo > 4 && getLastSavedValue (ObjNo) < ObjNo - 2) 
			{				
				return false;
			}
			return true;
		}
		else if (GameManager.Instance.CurrentPlayer == 3) 
		{
			return true;
		}
		return false;

	}

	/// <summary>
	/// Reads the watch counter for this level, parent and item; an unset key reads as 0, so items
	/// past the base range start locked.
	/// </summary>
	int getLastSavedValue(int val)
	{					
		return PlayerPrefs.GetInt ("Level" + GameManager.Instance.CurrentLevel + interiorObjects [0].transform.parent.name + "Item" + val);		
	}

    /// <summary>
    /// Adds one to the counter of the locked item tapped last. The player must tap the item again
    /// for isObjectAlow to check the new count.
    /// </summary>
    public void onItemUnockVideoCompletedEvent()
    {
        int count = PlayerPrefs.GetInt(playerPrefsStringVerify);
        count++;
        PlayerPrefs.SetInt(playerPrefsStringVerify, count);
        Debug.Log("Item Should Unlocked " + playerPrefsStringVerify + "  Watched Video Counter  " + PlayerPrefs.GetInt(playerPrefsStringVerify));        
    }

    /// <summary>
    /// Unsubscribing here stops a disabled selector from counting videos.
    /// </summary>
    void OnDisable()
    {
        Debug.Log("Remove Events");
        RewardedVideo.onVideoAdCompletedItemUnlock -= onItemUnockVideoCompletedEvent;
    }
}
