/*
 * Shakes the first child, meant as the camera, around its starting local position. StartShake sets
 * a timer and radius. While the timer runs, each frame pulls the camera toward a random point in a
 * sphere of that radius. After it runs out, the camera is pulled back to rest. The Jump button
 * starts a default shake.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Shaker : MonoBehaviour
{

    Transform camTransform;
    public float shakeDuration;
    public float shakeSpeed;
    public float shakeAmount;

    float time;
    float amountchange;
    bool startShake;
    private float targetShakeAmount;
    static Shaker _instance;
    public static Shaker Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Shaker>();
            }
            return _instance;
        }
    }
    void Start()
    {
        camTransform = transform.GetChild(0);
        // basePosition is the rest point for every shake and for the return.
        basePosition = camTransform.localPosition;
    }

    Vector3 shakeVelocity;
    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            StartShake();
        }
        ShakeActual();
    }

    Vector3 basePosition;
    void ShakeActual()
    {
        if (startShake)
        {
            time -= Time.deltaTime;
            // amountchange only shrinks here and is reset when the shake ends. The offset uses
            // targetShakeAmount.
            amountchange -= 0.02f;

            // At 60 fps, a shakeDuration of 0.3 gives about 18 jittering frames.
            if (time <= 0)
            {
                startShake = false;
                time = 0;
                amountchange = targetShakeAmount;
            }
            Vector3 des = basePosition + Random.insideUnitSphere * targetShakeAmount;
            // The smoothing time scales with the frame: with shakeSpeed 5 and dt 0.016, the
            // smoothing time is 0.08 s.
            camTransform.transform.localPosition = Vector3.SmoothDamp(camTransform.transform.localPosition, des, ref shakeVelocity, shakeSpeed * Time.deltaTime);
        }
        else
        {

            camTransform.transform.localPosition = Vector3.SmoothDamp(camTransform.transform.localPosition, basePosition, ref shakeVelocity, shakeSpeed * Time.deltaTime);
        }
    }

    public void StartShake()
    {
        startShake = true;
        time = shakeDuration;
        amountchange = shakeAmount;
        targetShakeAmount = shakeAmount;

    }

    /// <summary>
    /// Calling either overload during a shake restarts its timer and replaces the radius.
    /// </summary>
    public void StartShake(float duration, float am)
    {
        startShake = true;
        time = duration;
        amountchange = am;
        targetShakeAmount = am;
    }


}
