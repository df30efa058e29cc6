/*
 * Parks the player once it enters this point. After a fade, it hides the RCC controls, freezes the
 * rigidbody, turns off the car controller and snaps the car to ParkingPosition. The last point
 * reports the task. Other points pass their sprites, words and timing to LevelStart.startAnimDelay
 * for the next dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParkingPoint : MonoBehaviour
{
    public VALVOBEX_GameController controller;
    public LevelStart l_Start;
    bool once;
    public bool lastObj;
    public Transform ParkingPosition;
    public string clientWords;
    public string contractorWords;
    public Sprite clientSprite, contractorSprite;
    public bool check;
    public float animationTime;
    GameObject currentPlayer;

    void Start()
    {
        once = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && once)
        {
            once = false;
            GetComponent<MeshRenderer>().enabled = false;
            currentPlayer = other.gameObject;
            StartCoroutine(LevelFader());

        }
    }

    IEnumerator LevelFader()
    {
        // The 1-second delay comes before the fade starts. The 1.5-second wait after FadeIn(1f)
        // means the screen is fully covered before the car is moved.
        yield return new WaitForSeconds(1f);
        Fader.Instance.FadeIn(1f);
        yield return new WaitForSeconds(1.5f);
        if (controller)
        {
            controller.rcc_Controls.SetActive(false);
        }
        // Each component is checked first, so a player without a Rigidbody or an
        // RCC_CarControllerV3 still gets moved.
        if (currentPlayer.GetComponent<Rigidbody>())
        {
            currentPlayer.GetComponent<Rigidbody>().isKinematic = true;
        }
        if(currentPlayer.GetComponent<RCC_CarControllerV3>())
        {
            currentPlayer.GetComponent<RCC_CarControllerV3>().enabled = false;
        }
        if (ParkingPosition)
        {
            currentPlayer.transform.position = ParkingPosition.position;
            currentPlayer.transform.rotation = ParkingPosition.rotation;
        }
        Fader.Instance.FadeOut(1f);
        if (lastObj)
        {
            GameManager.Instance.TaskComplete();
        }
        else
        {
            l_Start.check = false;
            StartCoroutine(l_Start.startAnimDelay(1, clientSprite, contractorSprite, clientWords, contractorWords, check, animationTime));
        }
    }
}
