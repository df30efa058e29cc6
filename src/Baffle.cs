/*
 * Drills on the rear of the machine. Each Tick while it is active, it casts a ray along the
 * object's up axis for drillDistance. Any Drillable it hits gains the frame's delta time as
 * progress and then checks whether it is done. The drill particle loop is kept at the hit point.
 */
using UnityEngine;

public class Baffle : RearMachine
{
    [SerializeField]
    float drillDistance;

    [SerializeField]
    bool drilling;

    public override void Tick()
    {
        if (!isActive)
        {
            return;
        }

        drilling = false; ;
        Ray r = new Ray(transform.position, transform.up);
        Debug.DrawRay(transform.position, transform.up * drillDistance, Color.red);

        RaycastHit hit;
        // A hit on any collider sets drilling, even one with no Drillable in its parents. The
        // effect then still plays there.
        if (Physics.Raycast(r, out hit, drillDistance))
        {
            drilling = true;
            Drillable d = hit.collider.GetComponentInParent<Drillable>();
            if(d != null)
            {
                // Progress counts seconds of contact. With drillTime 2 at 60 fps, about 120 ticks
                // finish the object.
                d.progress += Time.deltaTime;
                d.ChechProgress();
            }
        }

        if (drilling)
        {
            // drilling is true only after this tick's raycast succeeded, so hit holds a real
            // point. The effect is raised 0.1 units in world up.
            EffectsManager.Instance.PlayEffectLoop(ref EffectsManager.Instance.drillEffect, hit.point + Vector3.up * 0.1f);
        }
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
