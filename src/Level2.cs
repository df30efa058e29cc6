/*
 * Runs the unloading sequence for two concrete trucks. Entering the trigger shows the unload
 * button. UnloadTruck starts the current truck's animator and a coroutine that drains its concrete
 * load into an unload pile, then moves on to the next truck or finishes the task. truckIndex is
 * static, is reset to 0 in Start and indexes every array, so each array needs at least two
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level2 : MonoBehaviour
{
    [SerializeField]
    private Button animatorButton;
    [SerializeField]
    private Animator[] truckOneAnim;
    [SerializeField]
    public GameObject[] trucks;
    [SerializeField]
    public GameObject roadMaker;
    [SerializeField]
    public GameObject[] concreteLoad;
    [SerializeField]
    public GameObject[] concreteUnload;
    [SerializeField]
    public GameObject[] parkingArea;
    [SerializeField]
    public GameObject[] arrowPointingParent;
    private static int truckIndex;

	[Header("Sound")]
	[SerializeField]
	private GameObject concreteSound;

	// Start is called before the first frame update
	void Start()
    {
        truckIndex = 0;
        concreteLoad[0].SetActive(true);
        arrowPointingParent[truckIndex].SetActive(true);
        // Only the first truck's arrow starts visible.
        arrowPointingParent[truckIndex + 1].SetActive(false);
        parkingArea[truckIndex].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UnloadTruck()
    {
        animatorButton.gameObject.SetActive(false);
        truckOneAnim[truckIndex].enabled = true;
        StartCoroutine(UnloadConcrete());
    }

    IEnumerator UnloadConcrete()
    {
        print("Enter in Co Routine -----------");
        FindObjectOfType<VehicleCamera>().distance = 20f;
        FindObjectOfType<VehicleCamera>().height = 3f;
        yield return new WaitForSeconds(2f);
        // Both tweens run for 8 seconds. The unload pile grows to its target scale while the load
        // shrinks to zero.
        iTween.ScaleTo(concreteUnload[truckIndex], iTween.Hash("x", 0.88f, "y", 0.41f, "z", 1.3f, "easeType", iTween.EaseType.linear, "islocal", true, "time", 8f, "onComplete", "secondstart", "oncompletetarget", this.gameObject));
        iTween.ScaleTo(concreteLoad[truckIndex], iTween.Hash("x", 0, "y", 0, "z", 0, "easeType", iTween.EaseType.linear, "islocal", true, "time", 8f, "onComplete", "AfterUnloadConcrete", "oncompletetarget", this.gameObject));
        yield return new WaitForSeconds(1f);
		concreteSound.GetComponent<AudioSource>().Play();
		// The waits of 2 + 1 + 7 seconds end about when the 8-second tweens finish.
		yield return new WaitForSeconds(7f);
        truckIndex = truckIndex + 1;
        // After the first truck, truckIndex is 1 and the scene swaps to the second truck. After
        // the second truck it is 2, so both trucks are hidden and roadMaker appears.
        if (truckIndex < 2)
        {
            arrowPointingParent[truckIndex - 1].SetActive(false);
            parkingArea[truckIndex - 1].SetActive(false);
            trucks[truckIndex - 1].SetActive(false);
            trucks[truckIndex].SetActive(true);
            parkingArea[truckIndex].SetActive(true);
            arrowPointingParent[truckIndex].SetActive(true);
        }
        else
        {
            GameManager.Instance.TaskComplete();
            trucks[0].SetActive(false);
            trucks[1].SetActive(false);
            roadMaker.SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // With its own collider off, later player entries no longer reach this handler.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            animatorButton.gameObject.SetActive(true);
        }
    }
}
