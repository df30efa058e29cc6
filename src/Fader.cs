/*
 * Fades a CanvasGroup's alpha toward 1 or 0 over a given time, one coroutine at a time.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Darkens and clears the screen through a full-screen CanvasGroup. A new fade replaces a running
/// one.
/// </summary>
public class Fader : MonoBehaviour
{
    static Fader _instance;

    /// <summary>
    /// Found with FindObjectOfType and cached; it is null when the scene has no Fader.
    /// </summary>
    public static Fader Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Fader>();
            }
            return _instance;
        }
    }

    public CanvasGroup fadeGroup;

    Coroutine fading;

    public void FadeIn(float time)
    {
        StartFade(1f, time);
    }

    public void FadeOut(float time)
    {
        StartFade(0f, time);
    }

    void StartFade(float target, float time)
    {
        if (fading != null)
        {
            StopCoroutine(fading);
        }
        fading = StartCoroutine(Fade(target, time));
    }

    IEnumerator Fade(float target, float time)
    {
        // Starting from the current alpha lets a replacing fade continue smoothly. For example, a
        // fade-out that begins at alpha 0.6 with time 0.5 reaches 0.3 after 0.25 s. A time of 0 or
        // less skips the loop and sets the target at once.
        float start = fadeGroup.alpha;
        float elapsed = 0f;
        while (elapsed < time)
        {
            fadeGroup.alpha = Mathf.Lerp(start, target, elapsed / time);
            yield return null;
            elapsed += Time.deltaTime;
        }
        fadeGroup.alpha = target;
        // Cleared so that StartFade does not stop a coroutine that has already finished.
        fading = null;
    }
}
