/*
 * Shows the water sprayer while the player stays inside this trigger and sets
 * GameManager.canWater. CollideWithRoadPatch checks that flag before it repaints mud road.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContructionArea : MonoBehaviour
{
    public GameObject waterSplitter;
    public GameObject patchParent;
    private bool waterSplitterState;
    [SerializeField]
    private Button waterSprlinkerBtn;
    [SerializeField]
    private Button unloadTruckBtn;
    [SerializeField]
    private Button placementLampBtn;

    private GameObject waterSpraySound;

    void Start()
    {
        waterSplitterState = false;
        waterSprlinkerBtn.gameObject.SetActive(false);
        waterSpraySound = GameObject.Find("WaterSprayer");
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameManager.Instance.canWater = true;
            waterSplitterState = true;
            waterSplitter.SetActive(true);
        }
    }

    /// <summary>
    /// Any collider leaving hides the sprayer and its button. canWater is not cleared here, so
    /// watering stays allowed afterwards.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        waterSplitter.SetActive(false);
        waterSprlinkerBtn.gameObject.SetActive(false);
        waterSplitterState = false;
    }
}
