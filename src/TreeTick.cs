using UnityEngine;

/// <summary>
/// Trigger that calls RearTreePick on an entering Ticks and then removes itself after half a
/// second.
/// </summary>
public class TreeTick : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        Ticks f = other.GetComponent<Ticks>();

        if (f != null)
        {
            f.RearTreePick();
            // The delay leaves the object alive for 0.5 s, so another Ticks entering in that time
            // calls RearTreePick again.
            Destroy(gameObject, 0.5f);
        }
    }


}
