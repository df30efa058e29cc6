/*
 * Scrolls the belt material's texture along x to follow the rigidbody's motion. The direction
 * comes from the last accelerator call.
 */
using UnityEngine;

public class CraneChainMovement : MonoBehaviour
{
    public SkinnedMeshRenderer beltMesh;    
    public float textureChangeSpeed;

    int accelaration;
    void Update()
    {
        // Speed grows with the square of velocity, so doubling the velocity gives four times the
        // scroll per frame.
        float speed = textureChangeSpeed * GetComponent<Rigidbody>().velocity.sqrMagnitude;
        
        if (accelaration == 1)
        {
            // While the squared speed is at or below 0.5, the belt stays still.
            if (GetComponent<Rigidbody>().velocity.sqrMagnitude > 0.5f)
            {
                Vector2 savedOffset = new Vector2(beltMesh.materials[0].mainTextureOffset.x - speed, 0);
                beltMesh.materials[0].mainTextureOffset = savedOffset;
            }
        }
        if (accelaration == -1)
        {
            if (GetComponent<Rigidbody>().velocity.sqrMagnitude > 0.5f)
            {
                Vector2 savedOffset = new Vector2(beltMesh.materials[0].mainTextureOffset.x  + speed, 0);
                beltMesh.materials[0].mainTextureOffset = savedOffset;
            }
        }
    }

    public void AccelatorUp()
    {
        accelaration = 1;
    }

    public void AccelatorDown()
    {
        accelaration = -1;
    }

    /// <summary>
    /// AccelatorOff leaves accelaration unchanged, so the belt keeps its last direction.
    /// </summary>
    public void AccelatorOff()
    {
    }
}
