using UnityEngine;

/// <summary>
/// Abstract base for rear attachments. InputHandler calls Tick every frame on the current one and
/// switches machines with Activate and DeActivate.
/// </summary>
public abstract class RearMachine : MonoBehaviour
{
    public Animator rearArrowAnim;
    public RearMachineType machineType;

    public string targetTag;
    public bool isActive;

    public abstract void Tick();
    public abstract void Activate();
    public abstract void DeActivate();
}

public enum RearMachineType
{
    bucket,
    baffle
}
