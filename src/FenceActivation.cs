/*
 * Builds a fence piece by piece after an object tagged Nob enters, and locks the player meanwhile.
 * The trigger hides its own mesh, turns off the controls and makes the player's rigidbody
 * kinematic. The coroutine then turns on each child of fence in order. After that it reports the
 * task and restores the controls and physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FenceActivation : MonoBehaviour
{
    bool once;
    public GameObject fence;
    public GameObject[] controls;

    // Start is called before the first frame update
    void Start()
    {
        once = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Nob" & once)
        {
            once = false;
            GetComponent<MeshRenderer>().enabled = false;
            foreach (GameObject g in controls)
            {
                g.SetActive(false);
            }
            if (FindObjectOfType<VALVOBEX_GameController>().PlayerMain.GetComponent<Rigidbody>())
            {
                FindObjectOfType<VALVOBEX_GameController>().PlayerMain.GetComponent<Rigidbody>().isKinematic = true;
            }
            StartCoroutine(FenceAct_Delay());
        }
    }

    IEnumerator FenceAct_Delay()
    {
        for (int i = 0; i < fence.transform.childCount; i++)
        {
            fence.transform.GetChild(i).gameObject.SetActive(true);
            // A fence named Wood adds a piece every 0.1 s, and any other fence every 0.5 s. For
            // example, 10 pieces take 1 or 5 seconds.
            if (fence.name == "Wood")
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        GameManager.Instance.TaskComplete();
        foreach (GameObject g in controls)
        {
            g.SetActive(true);
        }
        if (FindObjectOfType<VALVOBEX_GameController>().PlayerMain.GetComponent<Rigidbody>())
        {
            FindObjectOfType<VALVOBEX_GameController>().PlayerMain.GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
