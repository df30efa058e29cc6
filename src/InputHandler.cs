/*
 * Central per-frame control for the vehicle. Update reads the rear input axes, ticks the current
 * rear machine, turns the axes into arrow flags, and then maps the front slider to lifter flags.
 * Rear and front attachments are switched by index: every one is deactivated before the chosen one
 * is activated. Accel and Steer smooth incoming values toward their targets. Instance finds the
 * object lazily and logs an error if none exists.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

[System.Serializable]
public class InputHandler : MonoBehaviour
{
    public float moveThreshold;

    [HideInInspector]
    public float accel;
    [HideInInspector]
    public float steer;

    public RearMachine[] rearMachines;
    public FrontObjects[] fronMachines;

    public bool arrow2UpInput;
    public bool arrow2DownInput;

    public bool arrow3UpInput;
    public bool arrow3DownInput;

    private float h;
    private float v;

    private RearMachine currRearMachine;
    private FrontObjects currFrontMachine;

    public RearMachineType curRearMachine;

    public MeshRenderer cabinRenderer;
    public Material[] bodyMats;

    public Slider frontSlider;

    //CONTROLS
    public bool frontUpInput;
    public bool frontDownInput;

    public bool rearUpInput;
    public bool rearDownInput;

    static InputHandler _instance;
    public static InputHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InputHandler>();
            }

            if (_instance == null)
            {
                Debug.LogError("No Instance");
            }
            return _instance;
        }
    }

    public Rigidbody rigid;


    // Use this for initialization
    void Start()
    {
        rigid = GetComponent<Rigidbody>();
        // rearMachines needs at least one entry. The first is the current machine from the start,
        // even before ChangeRearMachine is called.
        currRearMachine = rearMachines[0];
    }

    // Update is called once per frame
    void Update()
    {
        h = CrossPlatformInputManager.GetAxis(Statics.HorizontalRearInput);
        v = CrossPlatformInputManager.GetAxis(Statics.VerticalRearInput);

        HandleRearMachines();

        HandleArrow2Input();
        HandleArrow3Input();
        HandleLifter();
    }

    /// <summary>
    /// index must be within rearMachines. Deactivating all first leaves only the chosen machine
    /// active.
    /// </summary>
    public void ChangeRearMachine(int index)
    {
        for (int i = 0; i < rearMachines.Length; i++)
        {
            rearMachines[i].DeActivate();
        }
        currRearMachine = rearMachines[index];
        // curRearMachine mirrors the chosen machine's type for other code to read.
        curRearMachine = currRearMachine.machineType;
        currRearMachine.Activate();
    }

    public void ChangeFrontMachine(int index)
    {
        for (int i = 0; i < fronMachines.Length; i++)
        {
            fronMachines[i].DeActivate();
        }
        currFrontMachine = fronMachines[index];
        currFrontMachine.Activate();
    }

    void HandleLifter()
    {
        // currFrontMachine stays null until ChangeFrontMachine is called, so the lifter is ignored
        // until then.
        if (currFrontMachine == null)
            return;

        if (currFrontMachine.machineType == FrontMachineType.lifter)
        {
            // A negative slider value means up, a positive value means down, and zero clears both.
            // The rear flags copy the front ones.
            frontUpInput = (Instance.frontSlider.value) < 0;
            frontDownInput = (Instance.frontSlider.value) > 0;

            rearUpInput = frontUpInput;
            rearDownInput = frontDownInput;
        }
    }


    public void ChangeColor(int index)
    {
        // index must be within bodyMats.
        cabinRenderer.material = bodyMats[index];
    }

    public void Accel(float val)
    {
        if (moveThreshold == 0)
        {
            accel = val;
        }
        else
        {
            // The blend step is deltaTime over moveThreshold. With a threshold of 0.5 and dt 0.02,
            // accel moves 4% of the way to val on each call. Lerp clamps the step at 1.
            accel = Mathf.Lerp(accel, val, Time.deltaTime / moveThreshold);
        }
    }

    public void Steer(float val)
    {
        if (moveThreshold == 0)
        {
            steer = val;
        }
        else
        {
            steer = Mathf.Lerp(steer, val, Time.deltaTime / moveThreshold);
        }
    }


    // Handle Rear Machines
    private void HandleRearMachines()
    {
        currRearMachine.Tick();
    }

    private void HandleArrow2Input()
    {
        // The ±0.5 dead zone: v = 0.7 sets up, v = 0.3 sets neither.
        arrow2UpInput = (v > 0.5f); 
        arrow2DownInput = (v < -0.5f); 
    }

    private void HandleArrow3Input()
    {
        arrow3UpInput = (h > 0.5f);
        arrow3DownInput = (h < -0.5f);
    }

}
