/*
 * Drillable that simply removes itself once progress reaches drillTime, then raises OnDrilled
 * through the base class.
 */
using UnityEngine;

public class DrillRock : Drillable
{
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
        Destroy(gameObject);
    }
}
