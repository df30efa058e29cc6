/*
 * Holds the game's audio sources and restarts or stops them on request. Instance is assigned in
 * Start, so it is null until then.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    static SoundManager _instance;
    
    public AudioSource weaponPick;
    public AudioSource Blast;
    public AudioSource ObjectiveCompleteSound;

    public static SoundManager Instance { get { return _instance; } }
    void Start()
    {
        _instance = this;
    }
    /// <summary>
    /// A sound that is already playing is stopped and played again from the start.
    /// </summary>
    public void PlayEffect(AudioSource effect)
    {
        if (effect.isPlaying)
        {
            effect.Stop();
        }
        effect.Play();
    }

    public void StopEffect(ref AudioSource effec)
    {
        if (effec.isPlaying)
        {
            effec.Stop();
        }
    }
}
