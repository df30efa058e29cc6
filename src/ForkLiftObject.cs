/*
 * Trigger that fires once when a collider carrying Forks enters it. A pick trigger hides the
 * carried object and calls Pick. A drop trigger shows it, unparents it and calls Drop. Either way
 * the trigger destroys itself.
 */
using UnityEngine;

public class ForkLiftObject : MonoBehaviour {

    public ForkLiftType liftType;

    public GameObject forkObject;

    public delegate void ForkPick();
    public static event ForkPick OnForkPick;


    public delegate void ForkDrop();
    public static event ForkDrop OnForkDrop;


    void OnTriggerEnter(Collider other)
    {
        // Forks must be on the entering collider's own object; parents are not searched.
        Forks f = other.GetComponent<Forks>();

        if (f != null)
        {
            if (liftType == ForkLiftType.pick)
            {
                forkObject.SetActive(false);
                f.Pick();
            }
            else
            {
                forkObject.SetActive(true);
                // Unparenting keeps the world pose, leaving the load where it was released.
                forkObject.transform.parent = null;
                f.Drop();
            }

            Destroy(gameObject);
        }
    }


}

public enum ForkLiftType
{
    pick,
    drop
}
