/*
 * Moves a tapped piece to a new place behind a fade. MoveSlap hides child objNum of currentObject
 * and spawns animatedObj at its pose. MoveThere later destroys that copy, shows child objNum of
 * desinatedPos and reports the task, so both parents must order their children alike.
 */
using UnityEngine;
using System.Collections;

public class MoveObject : MonoBehaviour 
{
	public Transform[] currentPos;
	public Transform desinatedPos;
	public Transform currentObject;
	public GameObject animatedObj;
	private GameObject animObj;
	void Start () 
	{
				
	}

	public void MoveSlap(int objNum)
	{		
		currentObject.GetChild (objNum).gameObject.SetActive(false);
		 animObj = Instantiate (animatedObj, currentObject.GetChild (objNum).position, currentObject.GetChild (objNum).rotation) as GameObject;
		StartCoroutine (MoveThere (objNum));
	}

	IEnumerator MoveThere(int objNum)
	{			
		GameObject copy = animObj;
		yield return new WaitForSeconds (1.75f);
		Fader.Instance.FadeIn (1f);
		yield return new WaitForSeconds (1f);		
		// Each move destroys its own copy, even after a second tap has replaced animObj.
		Destroy (copy);
		desinatedPos.gameObject.transform.GetChild (objNum).gameObject.SetActive (true);
		Fader.Instance.FadeOut (1f);
		yield return new WaitForSeconds (1f);
		GameManager.Instance.TaskComplete ();
	}
}
