/*
 * Carries one item at a time by showing one of four children. Touching a pick-tagged object while
 * empty hides that object's parent, shows the matching child and reports the task. Touching a
 * drop-tagged object while carrying hides that child again. Rods use child 0, wood child 1, steel
 * fence child 2 and wood fence child 3.
 */
using UnityEngine;
public class Pipe : MonoBehaviour 
{
    public bool once;
    
    void Start()
    {
        once = true;
	}

	void OnTriggerEnter(Collider other)
    {
		// once true means nothing is carried: each pick sets it false and each drop sets it true,
		// so a second pick is ignored until something is dropped.
		if (other.gameObject.tag == "rodPick" && once == true) 
        {
			once = false;
			other.transform.parent.gameObject.SetActive (false);
			gameObject.transform.GetChild (0).gameObject.SetActive (true);
			GameManager.Instance.TaskComplete ();
		} 
        else if (other.gameObject.tag == "rodDrop" && once == false) 
        {
			// Only picks call TaskComplete; a drop just frees the slot for the next pick.
			once = true;
			other.gameObject.SetActive (true);
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
		} 
        else if (other.gameObject.tag == "PickWood" && once == true) 
        {
            once = false;
			other.transform.parent.transform.gameObject.SetActive (false);			
			gameObject.transform.GetChild (1).gameObject.SetActive (true);
			GameManager.Instance.TaskComplete ();
		}
        else if (other.gameObject.tag == "DropWood" && once == false) 
        {
			once = true;
			gameObject.transform.GetChild (1).gameObject.SetActive (false);
		} 
        else if (other.gameObject.tag == "PickSteelFence" && once == true) 
        {
			once = false;
			other.transform.parent.gameObject.SetActive (false);
			gameObject.transform.GetChild (2).gameObject.SetActive (true);
			GameManager.Instance.TaskComplete ();
		} 
        else if (other.gameObject.tag == "DropSteelFence" && once == false) 
        {
			once = true;
			other.gameObject.SetActive (true);
			gameObject.transform.GetChild (2).gameObject.SetActive (false);
		} 
        else if (other.gameObject.tag == "PickWoodFence" && once == true) 
        {
			once = false;
			other.transform.parent.gameObject.SetActive (false);
			gameObject.transform.GetChild (3).gameObject.SetActive (true);
			GameManager.Instance.TaskComplete ();
		} 
        else if (other.gameObject.tag == "DropWoodFence" && once == false) 
        {
			once = true;
			other.gameObject.SetActive (true);
			gameObject.transform.GetChild (3).gameObject.SetActive (false);
		}
	}  
}
