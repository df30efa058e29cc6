using UnityEngine;

public class MoveManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {		
		// Tapping a "Paste" collider hides it and moves the slab whose child index is the
		// collider's name.
		if (Input.GetMouseButtonDown (0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);			 
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && hit.collider.tag == "Paste") 
			{								
				hit.collider.gameObject.SetActive (false);
				// The collider name must parse as an integer, or int.Parse throws.
				FindObjectOfType <MoveObject>().MoveSlap (int.Parse(hit.collider.name));
			} 
		}
	}
}
