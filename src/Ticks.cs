using UnityEngine;

/// <summary>
/// The tree a TreeTick marker plants: picking it shows the tree and reports the task.
/// </summary>
public class Ticks : MonoBehaviour
{
    public GameObject tree;

    public void RearTreePick()
    {
        tree.SetActive(true);
        GameManager.Instance.TaskComplete();
    }
}
