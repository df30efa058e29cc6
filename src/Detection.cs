using UnityEngine;
using UnityEngine.UI;

public class Detection : MonoBehaviour
{
    bool once;

    // Start is called before the first frame update
    void Start()
    {
        once = true;
    }

    /// <summary>
    /// Hides this object on the first Player contact; once blocks repeat handling.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && once)
        {
            once = false;
            gameObject.SetActive(false);
        }
    }
}
