using UnityEngine;

public class DirectionalArrow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Faces the controller's current objective each frame; with none set, it keeps its last
        // heading.
        if (FindObjectOfType<VALVOBEX_GameController>().currentObj != null)
        {
            gameObject.transform.LookAt(FindObjectOfType<VALVOBEX_GameController>().currentObj.transform);
        }
    }
}
