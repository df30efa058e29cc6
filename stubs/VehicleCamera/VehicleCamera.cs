// Stand-in for the vehicle follow camera (VehicleCamera): keeps its distance and height.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
	public float distance;
	public float height;
}
