using UnityEngine;
using UnityEngine.UI;

public class HandImage : MonoBehaviour
{
    public GameObject hand;

    // Start is called before the first frame update
    void Start()
    {
        hand.SetActive(true);
        // Shows the hand hint for four seconds, then hides it.
        Invoke("Hand", 4f);
    }

    private void Hand()
    {
        hand.SetActive(false);
    }
}
