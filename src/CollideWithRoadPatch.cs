/*
 * Repaints road patches as this trigger leaves them, counts each patch, and after the last one
 * enables the player's arrow and the final parking point. Start reads the patch total from
 * patchParent and uses the level 3 parking point on that level. OnTriggerExit filters by tag and
 * passes the patch to ChangeRoadMaterial. That method removes the patch's BoxCollider so the same
 * patch stops raising trigger exits.
 */
using UnityEngine;

public class CollideWithRoadPatch : MonoBehaviour
{
    [SerializeField]
    private GameObject patchParent;
    [SerializeField]
    private Material newRoadMaterial;
    [SerializeField]
    private GameObject lastParkingPoint;
    [SerializeField]
    private GameObject lastParkingPointLevel3;
    private int patchCounter;
    private int numberOfPatch;
    private bool hideMeshRender;


    // Start is called before the first frame update
    void Start()
    {
        hideMeshRender = false;
        // Each child of patchParent counts as one patch, so the finish step needs every child to
        // be crossed.
        numberOfPatch = patchParent.transform.childCount;
        if(GameManager.Instance.CurrentLevel == 3)
        {
            lastParkingPoint = lastParkingPointLevel3;
        }
    }

    
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
        // Mud road counts only while GameManager.canWater is set. Carpeted, tar and paint roads
        // count whenever the trigger leaves them.
        if (GameManager.Instance.canWater == true && other.gameObject.CompareTag("MudRoad"))
        {
            ChangeRoadMaterial(other);
        }
        else if (other.gameObject.CompareTag("CarpetedRoad"))
        {
            ChangeRoadMaterial(other);
        }
        else if (other.gameObject.CompareTag("Tar"))
        {
            ChangeRoadMaterial(other);
        }
        else if (other.gameObject.CompareTag("PaintRoad"))
        {
            hideMeshRender = true;
            ChangeRoadMaterial(other);
        }
    }

    void ChangeRoadMaterial(Collider currentObject)
    {
        if(numberOfPatch > patchCounter)
        {
            if (currentObject.gameObject.CompareTag("PaintRoad"))
            {
                currentObject.gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
            else
            {
                currentObject.gameObject.GetComponent<MeshRenderer>().material = newRoadMaterial;
            }
            // Removing the collider keeps this patch from adding to patchCounter again.
            Destroy(currentObject.gameObject.GetComponent<BoxCollider>());
            patchCounter++;
            // Example: with 5 children under patchParent, the fifth changed patch brings
            // patchCounter to 5, and the finish step runs once.
            if (numberOfPatch == patchCounter)
            {
                FindObjectOfType<Player>().SendMessage("EnableArrow");
                lastParkingPoint.SetActive(true);
                lastParkingPoint.transform.localScale = new Vector3(9.661434f, 0.02576707f, 9.79304f);
            }
        }       
    }
}
