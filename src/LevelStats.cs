/*
 * Holds a level's distance, height and instruction text as Inspector fields.
 */
using UnityEngine;

public class LevelStats : MonoBehaviour 
{
	public float distance;
	public float height;
	public string level_Instructions;
}
