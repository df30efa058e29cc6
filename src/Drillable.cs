using UnityEngine;

/// <summary>
/// Accumulates drilling progress, and raises a static OnDrilled event for any instance whose
/// progress has reached drillTime.
/// </summary>
public class Drillable : MonoBehaviour {

    public DrillObject drillType;

    public float progress;
    public float drillTime;

    public delegate void Drilled(Drillable drillObj);
    /// <summary>
    /// The event is static, so each subscriber hears about every Drillable.
    /// </summary>
    public static event Drilled OnDrilled;

    public virtual void ChechProgress()
    {
        // Callers keep adding progress, so this fires on each call from the first time the
        // threshold is met.
        if (progress >= drillTime)
        {
            if (OnDrilled != null)
                OnDrilled(this);
        }
    }

}

public enum DrillObject
{
    road,
    rock
}
