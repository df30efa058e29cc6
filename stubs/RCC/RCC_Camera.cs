// Stand-in for Realistic Car Controller's camera (RCC_Camera): keeps its settings and the car it follows.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public float TPSDistance;
	public float TPSHeight;
	public GameObject playerCar;

	public void SetPlayerCar(GameObject car)
	{
		playerCar = car;
	}
}
