/*
 * Turns a drilled road into its replacement object and then lets the base class raise OnDrilled.
 */
using UnityEngine;

public class DrillRoad : Drillable
{
    public GameObject destroyReplace;

    public override void ChechProgress()
    {
        if(progress >= drillTime )
        {
            DestroyRoad();
        }

        base.ChechProgress();
    }

    public void DestroyRoad()
    {
        // The replacement is spawned with this object's position and rotation. Destroy takes
        // effect at the end of the frame, so base.ChechProgress still runs.
        Instantiate(destroyReplace,transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
