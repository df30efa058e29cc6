/*
 * Counts floor tiles tagged Texture as this trigger touches them and repaints each one. Progress
 * shows on a slider and as percentage text, out of a fixed total of 26.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloorTexture : MonoBehaviour
{
    bool once;
    public Material changeMaterial;
    public GameObject textureCount;
    int count;
    public Text percentage;

    void Start()
    {
        once = true;
        textureCount.SetActive(true);
        textureCount.GetComponent<Slider>().maxValue = 26;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Texture" && once)
        {
            other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            if (other.GetComponent<BoxCollider>())
            {
                other.GetComponent<BoxCollider>().enabled = false;
            }
            once = false;
            count++;
            textureCount.GetComponent<Slider>().value = count;
            // Integer division truncates, so 5 tiles give 500/26 = 19 %.
            percentage.text = int.Parse((( count *100)/26).ToString()).ToString() + "  %";
            if(count == 26)
            {
                FindObjectOfType<Counter>().Complete();
            }
            // once is re-armed after 0.5 s, so at most one tile counts per half second. The
            // disabled BoxCollider keeps a tile from being counted twice.
            Invoke("OnceEnable", 0.5f);
            other.GetComponent<MeshRenderer>().material = changeMaterial;
        }
    }

    void OnceEnable()
    {
        once = true;
    }
}
