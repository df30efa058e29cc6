using UnityEngine;

public class MoveMachine : MonoBehaviour {
    private Rigidbody rb;
    private float h;
    private float v;

    public float speed;

	// Use this for initialization
	void Start () {
        // Requires a Rigidbody on this GameObject; without one, Update throws.
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
        // The speed and the held direction let MoveTextureUV scroll the road while driving.
        GameManager.Instance.vehicleSpeed = rb.velocity.magnitude;
        GameManager.Instance.textureMoveForward = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Forward");
        GameManager.Instance.textureMoveBackWord = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Reverse");
        GameManager.Instance.buttonPressedStatus = GameManager.Instance.textureMoveForward || GameManager.Instance.textureMoveBackWord;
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
            transform.Rotate(-transform.up * speed * 0.25f * Time.deltaTime);
        }

    }
}
