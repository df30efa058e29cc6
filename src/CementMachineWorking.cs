/*
 * Starts the machine's animation and sound, hides its button, then shows cement particles from 3
 * to 15 seconds before reporting the task complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CementMachineWorking : MonoBehaviour
{
    public GameObject cementParticles;

    public GameObject cementPartsAnimator;

    public Slider cementBar;

    public GameObject cementBtn;

    public AudioClip transformSound;
    private AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        // CementThrower plays its sound through this cached AudioSource, so it depends on Start
        // having run first.
        audio = this.GetComponent<AudioSource>(); 
    }

    public void CementThrower()
    {
        cementPartsAnimator.GetComponent<Animator>().enabled = true;
        audio.PlayOneShot(transformSound);

        // Hiding the button stops a second click from starting the sequence again.
        cementBtn.SetActive(false);
        StartCoroutine(CementPartsDelay());
    }

    IEnumerator CementPartsDelay()
    {
        yield return new WaitForSeconds(3);

        cementParticles.SetActive(true);

        yield return new WaitForSeconds(12);
        cementParticles.SetActive(false);

        // Reached only after the full 15 seconds of delays.
        GameManager.Instance.TaskComplete();
    }
}
