using UnityEngine;

public class Testing : MonoBehaviour
{
    public Animator truckAnimator;
    // Start is called before the first frame update
    void Start()
    {
        // Enables the animator so it runs from the first frame.
        truckAnimator.enabled = true;
    }

    void ReverseAnimattion()
    {
        print("Invoked");
        // A speed of -1 plays TruckBack in reverse, from its last frame.
        truckAnimator.speed = -1;
        truckAnimator.Play("TruckBack", -1, 1f);
    }

    void Update()
    {
        
    }
}
