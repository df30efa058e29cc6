/*
 * Gives scene objects such as FloorTexture one call into GameManager.TaskComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    public void Complete()
    {
        GameManager.Instance.TaskComplete();
    }
}
