/*
 * Runs a wall-painting step. When the player enters the trigger a paint button appears, and
 * paintPaint moves the painter into place and plays its animation and sound between fades. It then
 * gives every wall changeMaterial and reports the task. A count saved in PlayerPrefs drives a
 * three-step progress slider and a percentage text.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Painter : MonoBehaviour 
{
    /// <summary>
    /// once makes entering and leaving alternate: the button appears on entry and hides on exit,
    /// and the mesh stays hidden while the player is inside.
    /// </summary>
    private bool once;
	public Transform paintingPos;
	public GameObject[] Wall;
	public GameObject wallPaintSlider;
	public GameObject painterMan;
	public Material changeMaterial;
	public Text paintText;
	public GameObject paintBtn;
	public bool paintStart;
	public GameObject joyStick_BG;
	public GameObject joystick;
	AudioSource audio;
	
	void Start () 
	{  
        once = true;
		audio = GetComponent<AudioSource> ();
		wallPaintSlider.SetActive (true);
		wallPaintSlider.GetComponent <Slider> ().maxValue = 3;
		// A count stored by an earlier play is cleared, so the slider starts empty.
		PlayerPrefs.SetInt ("PaintValue", 0);
	}

	void OnTriggerEnter(Collider other)
	{		
        if (other.gameObject.tag == "Player" && once == true)
        {
			once = false;
			paintBtn.SetActive (true);
			GetComponent<MeshRenderer> ().enabled = false;
		}
	}	

	void OnTriggerExit(Collider other)
	{		
        if (other.gameObject.tag == "Player" && once == false)
        {
			once = true;
			paintBtn.SetActive (false);
			GetComponent<MeshRenderer> ().enabled = true;
		}
	}

	public void paintPaint()
	{				
		StartCoroutine (PaintDelay ());
	}

	public IEnumerator PaintDelay()
	{
		Fader.Instance.FadeIn (1f);
		yield return new WaitForSeconds (1f);
		paintBtn.SetActive (false);		
		// The joystick images are hidden while painting and shown again at the end.
		joyStick_BG.GetComponent<Image> ().enabled = false;
		joystick.GetComponent<Image> ().enabled = false;
		painterMan.transform.position = paintingPos.position;
		painterMan.transform.rotation = paintingPos.rotation;				 
		yield return new WaitForSeconds (1f);				
		Fader.Instance.FadeOut (1f);
		painterMan.GetComponent<Animator> ().SetBool ("Paint", true);		
		audio.enabled = (true);
		yield return new WaitForSeconds (4f);
		Fader.Instance.FadeIn (1f);
		yield return new WaitForSeconds (1f);
		audio.enabled = (false);
		// The paint count is kept in PlayerPrefs, so it builds up across the level's walls.
		PlayerPrefs.SetInt ("PaintValue", PlayerPrefs.GetInt ("PaintValue") + 1);
		wallPaintSlider.GetComponent <Slider> ().value = PlayerPrefs.GetInt ("PaintValue");
		// Integer division gives 33, 66 and 100 percent after one, two and three paints, which
		// matches the slider's maximum of 3.
		paintText.text = int.Parse ((PlayerPrefs.GetInt ("PaintValue") * 100/3).ToString ()) + "  %";
		painterMan.GetComponent<Animator> ().SetBool ("Paint", false);
		foreach (GameObject go in Wall) 
		{
			go.GetComponent<MeshRenderer> ().material = changeMaterial;
		}
		GameManager.Instance.TaskComplete ();				
		Fader.Instance.FadeOut (1f);
		joyStick_BG.GetComponent<Image> ().enabled = true;
		joystick.GetComponent<Image> ().enabled = true;
	}		
}
