using UnityEngine;

/// <summary>
/// Entrance effects for a furniture item: 1 grows from nothing, 2 from flat, 3 from thin sideways,
/// 4 from thin in depth.
/// </summary>
public class InteriorEffect : MonoBehaviour
{
    public void ApplyEffect(int id, GameObject obj)
    {
        switch (id)
        {
            case 1:
                iTween.ScaleFrom(obj, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 0.5f));
                break;
            case 2:
                iTween.ScaleFrom(obj, iTween.Hash("y", 0f, "time", 0.5f));
                break;
            case 3:
                iTween.ScaleFrom(obj, iTween.Hash("x", 0f, "time", 0.5f));
                break;
            case 4:
                iTween.ScaleFrom(obj, iTween.Hash("z", 0f, "time", 0.5f));
                break;
        }
    }
}
