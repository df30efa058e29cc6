using UnityEngine;

public class MoveMachine : MonoBehaviour {
    private Rigidbody rb;
    private float h;
    private float v;

    public float speed;

	// Use this for initialization
	void Start () {
        // Requires a Rigidbody on this GameObject; without one, pressing Forward or Reverse throws
        // in Update.
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Forward")) {
            // Forward pushes along negative local forward, and Reverse pushes the opposite way.
            rb.AddForce(-transform.forward * speed * Time.deltaTime, ForceMode.Acceleration);
        }
        
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Reverse")) {
            rb.AddForce(transform.forward * speed * Time.deltaTime, ForceMode.Acceleration);
        }        

        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Left")) {
            transform.Rotate(transform.up * speed * 0.25f * Time.deltaTime);
        }

        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Right"))
        {
            transform.Rotate(-transform.up * speed * 0.15f * Time.deltaTime);
        }

    }
}
