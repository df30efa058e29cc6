using UnityEngine;

/// <summary>
/// Tracks an open or closed flag. When hasAnimation is set and an Animator exists, the flag drives
/// the Animator's "Open" bool.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public bool hasAnimation;
    bool open;
    Animator anim;

    void Start()
    {
        open = false;
        anim = GetComponent<Animator>();
    }

    public void TogglePanel()
    {
        open = !open;
        // Without an animator, only the flag flips and nothing visible changes.
        if (hasAnimation && anim != null)
        {
            anim.SetBool("Open", open);
        }
    }

}
