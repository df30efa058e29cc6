/*
 * Guides the player through a chain of arrow markers toward parking points. Awake picks the marker
 * set for the current level and hides every marker. Start shows the first marker and the main
 * arrow. Each entry into an object named ParkingPoint hides the current marker and shows the next.
 * The last marker appears only in level 1, when the player reaches the next-to-last point.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	[SerializeField] private float distance;
	[SerializeField] private float height;
	[SerializeField] private float cameraAngle;
    [SerializeField]
    public GameObject[] arrowPointing;
	[SerializeField]
	private GameObject arrow;
    [SerializeField]
    public GameObject[] arrowPointingLevelSix;
    [SerializeField]
    public GameObject[] arrowPointingLevel3_2;
    private int arrowIndex;

    void Awake()
    {
        arrowIndex = 0;
        print("GameManager.Instance.Objectives = " + GameManager.Instance.Objectives);
       // Level 6, and level 3 with Objectives equal to 1, replace arrowPointing with a new array
       // of their own markers; the array set in the Inspector is not modified.
       if(GameManager.Instance.CurrentLevel != 6)
        {
            if (GameManager.Instance.CurrentLevel == 3 && GameManager.Instance.Objectives == 1)
            {
                print("Enter in Arrow");
                arrowPointing = new GameObject[arrowPointingLevel3_2.Length];
                for (int i = 0; i < arrowPointingLevel3_2.Length; i++)
                {
                    arrowPointing[i] = arrowPointingLevel3_2[i];
                    arrowPointing[i].SetActive(false);
                }
            }
            else
            {
                foreach (GameObject go in arrowPointing)
                {
                    go.SetActive(false);
                }
            }
        }
       else
        {
            arrowPointing = new GameObject[arrowPointingLevelSix.Length];
            for (int i = 0; i < arrowPointingLevelSix.Length; i++)
            {
                arrowPointing[i] = arrowPointingLevelSix[i];
                arrowPointing[i].SetActive(false);
            }
        }        
    }
    // Use this for initialization
    void Start () 
	{
        // Awake must have left at least one marker in arrowPointing before this runs.
        arrowPointing[arrowIndex].SetActive(true);
		arrow.SetActive (true);
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		// Points are matched by name; a collider named ParkingPoint that also carries the
		// ParkingPoint tag is ignored.
		if (other.gameObject.tag != "ParkingPoint" && other.gameObject.name == "ParkingPoint") 
		{					
			//After complettion of objective Arrow Stop this is for The last point where the van should be parked
			if ((arrowPointing.Length - 2) == arrowIndex) 
			{
			    if(GameManager.Instance.CurrentLevel == 1)
                {
                    arrow.SetActive(true);
                    arrowPointing[arrowPointing.Length - 1].SetActive(true);
                }
                else
                {
                    arrow.SetActive(false);
                }

            }
            arrowIndex++;
            arrowPointing[arrowIndex - 1].SetActive (false);
			// With four markers: the first hit shows marker 1 and the second shows marker 2. The
			// third hit runs the next-to-last branch, then hides marker 2 without showing marker 3
			// here, since 3 is not less than 3.
			if (arrowPointing.Length - 1 > arrowIndex) 
			{
				arrowPointing [arrowIndex].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Turns the main arrow back on after the next-to-last point has hidden it outside level 1.
	/// </summary>
	public void EnableArrow()
	{
		arrow.SetActive (true);
	}
	
}
