using UnityEngine;

public class FootPathActivation : MonoBehaviour
{
    bool once;
    int pipeCount;
    public bool drop,pick;
    public GameObject[] pipes;
    // Start is called before the first frame update
    void Start()
    {
        once = true;

        // Seeds the pipe indices when the level starts: drop counts up from 0, pick counts down from 3.
        if(drop)
        {
            PlayerPrefs.SetInt("f_Drop", 0);
        }
        else if(pick)
        {
            PlayerPrefs.SetInt("f_Pick", 3);
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Pipe" && once)
        {
            once = false;
            // Drop shows the pipe at the saved index and then increments it; pick hides the pipe
            // at the saved index and then decrements it.
            if (drop)
            {
                PlayerPrefs.SetInt("f_Drop", PlayerPrefs.GetInt("f_Drop"));
                pipes[PlayerPrefs.GetInt("f_Drop")].SetActive(true);
                PlayerPrefs.SetInt("f_Drop", PlayerPrefs.GetInt("f_Drop") + 1);
                // Every zone reads and writes the same index in PlayerPrefs.
                PlayerPrefs.Save();
            }
            else if (pick)
            {
                PlayerPrefs.SetInt("f_Pick", PlayerPrefs.GetInt("f_Pick"));
                pipes[PlayerPrefs.GetInt("f_Pick")].SetActive(false);
                PlayerPrefs.SetInt("f_Pick", PlayerPrefs.GetInt("f_Pick") - 1);
                PlayerPrefs.Save();
            }
           
        }
    }
}
