/*
 * Places street lamps one at a time. Each LampPlacement call fades the screen and swaps the
 * current parking point and truck lamp for a street lamp. It then reveals the next parking point,
 * and once every lamp is placed it reports the task. The length of truckLamp sets the total, so
 * parkingPoints and streetLamps need at least as many entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level6 : MonoBehaviour
{
    [SerializeField]
    private Button lampBtn;
    [SerializeField]
    private GameObject truckLampParent;
    [SerializeField]
    private GameObject[] truckLamp;
    [SerializeField]
    private GameObject[] parkingPoints;
    [SerializeField]
    private GameObject[] streetLamps;
    private int numberOfLamps;
    private int lampCounter;

    void Start()
    {
        lampCounter = 0;
        numberOfLamps = truckLamp.Length;
        truckLampParent.SetActive(true);
        parkingPoints[0].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LampPlacement()
    {
        // Calls made after the last lamp do nothing.
        if (lampCounter < numberOfLamps)
        {
            StartCoroutine(MyFader());
        }
        else
        {
            
        }
    }

    private IEnumerator MyFader()
    {
        lampBtn.gameObject.SetActive(false);
        Fader.Instance.FadeIn(1.5f);
        // The 2-second wait lets the 1.5-second fade-in cover the swap.
        yield return new WaitForSeconds(2f);
        parkingPoints[lampCounter].SetActive(false);
        streetLamps[lampCounter].SetActive(true);
        truckLamp[lampCounter].SetActive(false);
        lampCounter++;
        Fader.Instance.FadeOut(1f);
        if (lampCounter < numberOfLamps)
        {
            parkingPoints[lampCounter].SetActive(true);
        }
        else
        {
            GameManager.Instance.TaskComplete();
        }
    }
}
