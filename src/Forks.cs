/*
 * Shows or hides forkObject and raises static pick or drop events for any subscribers, while
 * Activate and DeActivate toggle this whole GameObject and the inherited isActive flag.
 */
using UnityEngine;

public class Forks : FrontObjects {

    public delegate void ForkPick();
    public delegate void ForkDrop();
    /// <summary>
    /// Static, so subscribers hear picks and drops from every Forks instance.
    /// </summary>
    public static event ForkPick OnForkPick;
    public static event ForkDrop OnForkDrop;
    public GameObject forkObject;

    public void Pick()
    {
        forkObject.SetActive(true);
        // Raising an event with no subscribers would throw, hence the null check.
        if (OnForkPick != null)
        {
            OnForkPick();
        }
    }

    public void Drop()
    {
        forkObject.SetActive(false);
        if (OnForkDrop != null)
        {
            OnForkDrop();
        }
    }

    public override void Activate()
    {
        isActive = true;
        this.gameObject.SetActive(true);
    }

    public override void DeActivate()
    {
        isActive = false;
        this.gameObject.SetActive(false);
    }
}
