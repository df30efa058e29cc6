// Stand-in for the minimap asset's canvas (MapCanvasController): keeps the transform it centres on.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
}
