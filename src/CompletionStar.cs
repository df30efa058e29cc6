/*
 * Each time the star is enabled, it scales in from 6 on x and y to its set size over 0.1 seconds.
 */
using UnityEngine;

public class CompletionStar : MonoBehaviour
{   
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    void OnEnable()
    {
        iTween.ScaleFrom(gameObject, iTween.Hash("x", 6, "y", 6, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear, "time", 0.1f, "delay", 0.0f));
    }
}
