using UnityEngine;

/// <summary>
/// Abstract base for the front attachments. InputHandler switches between them with Activate and
/// DeActivate, and reads machineType to find the lifter.
/// </summary>
public abstract class FrontObjects : MonoBehaviour {

    public bool isActive;
    public FrontMachineType machineType;

    public abstract void Activate();
    public abstract void DeActivate();
	
}

public enum FrontMachineType
{
    lifter,
    forks
}
