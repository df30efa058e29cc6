/*
 * Scene-wide access point for particle effects. Instance is set in Start, so it is null until this
 * object's Start has run. Each play method takes the caller's effect field by ref. If that effect
 * is not active in the hierarchy (for example a prefab), a copy is instantiated and written back
 * into the field, so later calls reuse that copy.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour {

    public ParticleSystem drillEffect;

    public static EffectsManager Instance { get { return _instance; } }

    static EffectsManager _instance;

    // Use this for initialization
    void Start()
    {
        _instance = this;
    }

    /// <summary>
    /// One-shot play: a running effect is stopped and restarted from the beginning.
    /// </summary>
    public void PlayEffect(ref ParticleSystem effect, Vector3 playPoint)
    {
        if (!effect.gameObject.activeInHierarchy)
        {
            effect = CreateEffect(effect);
        }

        effect.transform.position = playPoint;

        if (effect.isPlaying)
        {
            effect.Stop();
        }
        effect.Play();
    }

    /// <summary>
    /// Looping play: a running effect is left alone and only moved. This makes calling it every
    /// frame cheap.
    /// </summary>
    public void PlayEffectLoop(ref ParticleSystem effect, Vector3 playPoint)
    {
        if (!effect.gameObject.activeInHierarchy)
        {
            effect = CreateEffect(effect);
        }

        effect.transform.position = playPoint;

        if (!effect.isPlaying)
        {
            effect.Play();
        }
    }

    public void PlayEffect(ref ParticleSystem effect, Vector3 playPoint, Vector3 orientation)
    {
        if (!effect.gameObject.activeInHierarchy)
        {
            effect = CreateEffect(effect);
        }

        // LookRotation points the effect's forward axis along orientation before it is placed.
        effect.transform.rotation = Quaternion.LookRotation(orientation);
        effect.transform.position = playPoint;

        if (effect.isPlaying)
        {
            effect.Stop();
        }
        effect.Play();
    }

    public void PlayEffectLoop(ref ParticleSystem effect, Vector3 playPoint, Vector3 orientation)
    {
        if (!effect.gameObject.activeInHierarchy)
        {
            effect = CreateEffect(effect);
        }

        effect.transform.rotation = Quaternion.LookRotation(orientation);
        effect.transform.position = playPoint;

        if (!effect.isPlaying)
        {
            effect.Play();
        }
    }

    public void StopEffect(ref ParticleSystem effec)
    {
        if (effec.isPlaying)
        {
            effec.Stop();
        }
    }


    /// <summary>
    /// Instantiate copies the given effect into the scene, and the caller stores the copy through
    /// its ref.
    /// </summary>
    ParticleSystem CreateEffect(ParticleSystem effect)
    {
        ParticleSystem t = Instantiate(effect) as ParticleSystem;
        return t;
    }

}
