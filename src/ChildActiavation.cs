/*
 * Turns on the child whose index matches GameManager's CurrentPlayer when the object starts. Any
 * value other than 0 to 3 leaves every child unchanged.
 */
using UnityEngine;

public class ChildActiavation : MonoBehaviour
{
	void Start()
	{
		if (GameManager.Instance.CurrentPlayer == 0)
		{
			transform.GetChild(0).gameObject.SetActive(true);
		}
		else if (GameManager.Instance.CurrentPlayer == 1)
		{
			transform.GetChild(1).gameObject.SetActive(true);
		}
		else if (GameManager.Instance.CurrentPlayer == 2)
		{
			transform.GetChild(2).gameObject.SetActive(true);
		}
		else if (GameManager.Instance.CurrentPlayer == 3)
		{
			transform.GetChild(3).gameObject.SetActive(true);
		}
	}
}
