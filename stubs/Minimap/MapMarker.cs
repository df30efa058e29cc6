// Stand-in for the minimap asset's marker (MapMarker): a plain component on objects shown on the map.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
}
