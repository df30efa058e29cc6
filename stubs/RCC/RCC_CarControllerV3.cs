// Stand-in for Realistic Car Controller's vehicle script (RCC_CarControllerV3): a plain component the game enables and disables.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}
