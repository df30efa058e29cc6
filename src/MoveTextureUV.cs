/*
 * Scrolls this renderer's texture with time-based offsets while GameManager reports a vehicle
 * speed above 1. The sign of the y offset comes from GameManager's forward and backward flags.
 */
using UnityEngine;

public class MoveTextureUV : MonoBehaviour
{
    public float x = 0.5f;
    public float y;
    float offsetX;
    float offsetY;
    Renderer rend;

	void Start()
	{
		rend = GetComponent<Renderer>();
        GameManager.Instance.textureMoveForward = false;
        GameManager.Instance.textureMoveBackWord = false;
    }

    void Update()
    {
        // The offsets come from Time.time, so after a pause the texture jumps to the current
        // position instead of carrying on from where it stopped.
        offsetX = Time.time * x;
        offsetY = Time.time * y;

        if (GameManager.Instance.vehicleSpeed > 1.0f)
        {
            if (GameManager.Instance.textureMoveForward)
            {
                rend.material.mainTextureOffset = new Vector2(offsetX, -offsetY);
            }
            if (GameManager.Instance.textureMoveBackWord == true)
            {
                rend.material.mainTextureOffset = new Vector2(offsetX, offsetY);
            }
        }
        else if (!GameManager.Instance.buttonPressedStatus)
        {
            GameManager.Instance.textureMoveForward = false;
            GameManager.Instance.textureMoveBackWord = false;
        }
    }
}
