/*
 * Rear bucket attachment. Pick and drop requests come from ExcavateDirtPile triggers. Each request
 * stops the vehicle, jumps the animator to the matching state, hides the player UI and starts a
 * coroutine. The coroutine toggles the carried dirt past half the clip and finishes near its end.
 * picked is flipped at the start of each request, so repeated trigger entries during an animation
 * are ignored.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class RearBucket : RearMachine, IBucket {

    public GameObject DirtPile;

    public bool picked;

    public ParticleSystem dirt;

    public delegate void BucketDrop();
    public static event BucketDrop OnBucketDrop;

    public delegate void BucketPick();
    public static event BucketPick OnBucketPick;


    public override void Tick ()
    {
       
        // An inactive bucket ignores input.
        if (!isActive)
        {
            return;
        }

        if (Input.GetButtonDown("Jump") && !picked)
        {
        }

        if (Input.GetButtonDown("Fire3") && picked)
        {
        }
    }

    public void RearBucketPick(ExcavateDirtPile pick)
    {
        if (picked)
        {
            return;
        }

        InputHandler.Instance.rigid.velocity = Vector3.zero;

        // Fade time 0 switches to the state at once. The animator is enabled only for the
        // animation and disabled again when the coroutine ends.
        rearArrowAnim.CrossFade("Pick", 0);
        PlayerCanvas.Instance.DisablePlayerUI();
        //start picking
        rearArrowAnim.enabled = true;
        picked = true;
        StartCoroutine(Pick(pick));
    }

    public void RearBucketDrop()
    {
        if (!picked)
        {
            return;
        }

        InputHandler.Instance.rigid.velocity = Vector3.zero;

        rearArrowAnim.CrossFade("Drop", 0);
        PlayerCanvas.Instance.DisablePlayerUI();
        //start dropping
        rearArrowAnim.enabled = true;
        dirt.Play();
        picked = false;
        StartCoroutine(Drop());
    }

    /// <summary>
    /// The 0.1 s wait gives the animator time to enter the new state before normalizedTime is read.
    /// </summary>
    IEnumerator Pick(ExcavateDirtPile p)
    {
        yield return new WaitForSeconds(0.1f);

        // The loop waits until 90% of the clip has played. Past 50%, the carried dirt appears.
        while (rearArrowAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.9f)
        {
            if(rearArrowAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)

                DirtPile.SetActive(true);

            yield return null;
        }

        if (OnBucketPick != null)
            OnBucketPick();

        PlayerCanvas.Instance.EnablePLayerUI();
        rearArrowAnim.enabled = false;

        // The pile's count rises only now, after the animation ends.
        p.pickedPile ++;

    }


    /// <summary>
    /// Mirrors Pick: the carried dirt hides past half the clip, and OnBucketDrop fires near its
    /// end.
    /// </summary>
    IEnumerator Drop()
    {
        yield return new WaitForSeconds(0.1f);

        while (rearArrowAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.9f)
        {
            if (rearArrowAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)

                DirtPile.SetActive(false);

            yield return null;
        }

        if (OnBucketDrop != null)
            OnBucketDrop();

        PlayerCanvas.Instance.EnablePLayerUI();
        rearArrowAnim.enabled = false;
    }



    public override void Activate()
    {
        isActive = true;
        gameObject.SetActive(true);
    }

    public override void DeActivate()
    {
        isActive = false;
        gameObject.SetActive(false);
    }
}
