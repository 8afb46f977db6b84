/*
 * Controls a concrete pump truck with a rotating tower, a chain of jointed arm segments, a
 * swinging hose and a concrete spray. FixedUpdate clears the shared playHydraulicSound flag and
 * freezes the rigidbody in work mode once it is slow. It then rotates the tower from an axis,
 * bends each arm from its scrollbar within angle limits, and swings the hose toward a lowered
 * target or back to rest. While the hose is lowered and concrete is on, a downward raycast from
 * the hose end sends Pour and CheckCollider messages to what it hits. Update applies the sound
 * flag only while a control screen is active, and collision callbacks block an arm's motion in the
 * direction it was moving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.Serialization;

/// <summary>
/// Inspector settings for one arm joint: which local axis to rotate, angle limits checked against
/// the parent, the scrollbar and speed, and two flags that collision callbacks clear to block
/// motion.
/// </summary>
[System.Serializable]
public class ArmInput
{
    public Transform arm;
    public Transform parent;
    public Scrollbar input;
    /// <summary>
    /// ApllyCurving checks the rotation flags in x, y, z order, so if several are set the last one
    /// wins.
    /// </summary>
    public bool xRotAxis;
    public bool yRotAxis;
    public bool zRotAxis;
    /// <summary>
    /// Limits in degrees for the signed angle between parent.up and arm.up, checked after every
    /// step.
    /// </summary>
    public float minAngle;
    public float maxAngle;
    public bool xMoveAxis;
    public bool yMoveAxis;
    public bool zMoveAxis;
    public float minLength;
    public float maxLength;
    /// <summary>
    /// Degrees per second of rotation while the input sits at 0 or 1.
    /// </summary>
    public float speed;
    /// <summary>
    /// InitializeSettings resets both to true; OnCollisionDetected clears the one matching the
    /// current input, and OnCollisionFinished restores both.
    /// </summary>
    public bool canMoveUp;
    public bool canMoveDown;
}

public class PumpController : Farming.VehicleControl
{
    public UnityEngine.Vector3 vtest;
    public float vangle;
    [Header("VEHICLE COMPONENTS")]
    [SerializeField] private Transform tower;

    [SerializeField] private GameObject concreteSpray;
    [SerializeField] private Transform concreteHose;
    [SerializeField] private Transform hoseEnd;

    [Header("VEHICLE SETTINGS")] 
    [SerializeField] private float speedTower;

    [SerializeField] private float speedHose;
    /// <summary>
    /// Processed in array order each physics step; FindArm returns the first entry whose arm
    /// matches.
    /// </summary>
    [SerializeField] private ArmInput[]       armsInputs;
    /// <summary>
    /// Layers hit by the hose-end raycast; only objects on these layers receive the pour messages.
    /// </summary>
    [SerializeField] private LayerMask        objectOnConcreteLayer;
    [Header("AUDIO")]
    [SerializeField]
    private AudioSource hydraulicSound;
    /// <summary>
    /// Recomputed every FixedUpdate and consumed by Update, so Update sees the result of the most
    /// recent physics step.
    /// </summary>
    private bool                              playHydraulicSound;

    /// <summary>
    /// Last state sent to the AudioSource; HydraulicSound skips Play and Stop when the state is
    /// unchanged.
    /// </summary>
    private bool currentHydraulicStatus;

    private bool canMove;

    private List<Transform>     arms;
    private float[]             currentInput;

    /// <summary>
    /// defaultHoseRotation is the hose's local rotation at Start and is the rest target while the
    /// hose is raised.
    /// </summary>
    private Quaternion defaultHoseRotation, defaultDown;
    /// <summary>
    /// Mirrors concreteHoseStatus; while true, Hose swings toward the lowered target each physics
    /// step.
    /// </summary>
    private bool       hoseLiftDown;

    /// <summary>
    /// Toggle states set by the two button handlers; concreteClicked gates the raycast and always
    /// equals concreteStatus.
    /// </summary>
    private bool concreteClicked, concreteStatus, concreteHoseStatus;
    private Farming.GUIController guiControler;

    private void Subscribing()
    {
    }

    private void Unsubscribing()
    {
    }

    private void OnDestroy()
    {
        Unsubscribing();
    }

    private void Start()
    {
        Subscribing();
        InitializeSettings();
        currentHydraulicStatus = false;
        // Cached after InitializeSettings; Update and FixedUpdate dereference it every frame.
        guiControler = Farming.MainController.instance.GetController<Farming.GUIController>();
    }

    private void InitializeSettings()
    {
        concreteStatus      = false;
        concreteHoseStatus  = false;
        concreteClicked     = false;
        defaultHoseRotation = concreteHose.localRotation;
        defaultDown         = Quaternion.Euler(Vector3.forward);

        // Every arm starts free to move both ways, whatever the inspector values are.
        foreach (ArmInput armInput in armsInputs)
        {
            armInput.canMoveUp   = true;
            armInput.canMoveDown = true;
        }
    }

    private void Update()
    {
        // Off the control screen the body is released and the sound stopped. FixedUpdate is not
        // gated by this check, so it still reads the tower and arm inputs.
        if (!guiControler.isActiveScreen<Farming.ScreenControl>())
        {
            GetComponent<Rigidbody>().isKinematic = false;
            HydraulicSound(false);
            return;
        }

        HydraulicSound(playHydraulicSound);
    }

    void FixedUpdate()
    {
        // Cleared before the steps, so a step with no movement leaves it false.
        playHydraulicSound = false;

        // The truck is frozen only in work mode, and only once slower than 0.3 units per second.
        if (guiControler.activeScreen is Farming.ScreenControl &&
            (guiControler.activeScreen as Farming.ScreenControl).ScreenMode ==
            Farming.ScreenControl.DrivingMode.WORKMODE)
        {
            StopMoving();
        }

        Tower();
        Arm();
        Hose();
    }

    private void Hose()
    {
        if (hoseLiftDown)
        {
            // Slerps the world rotation toward a fixed target by speedHose·dt each step, an
            // exponential approach that slows as it nears the target.
            concreteHose.rotation = Quaternion.Slerp(concreteHose.rotation,
                                                     Quaternion.Euler(Vector3.down),
                                                     speedHose * Time.deltaTime);
            if (concreteClicked)
            {
                // Raycasts only while the hose is lowered and concrete is on, with a 50-unit range
                // along world down.
                RaycastHit hit;
                if (Physics.Raycast(hoseEnd.position,
                                    Vector3.down,
                                    out hit,
                                    50f,
                                    objectOnConcreteLayer))
                {
                    // The debug ray is drawn 10 units long, shorter than the 50-unit cast.
                    if (Debug.isDebugBuild)
                    {
                        Debug.DrawRay(hoseEnd.position,
                                      10 * Vector3.down,
                                      Color.red);
                    }
                    // DontRequireReceiver lets targets without these methods ignore the messages.
                    // Both messages are sent every physics step for as long as the ray keeps
                    // hitting.
                    hit.transform.gameObject.SendMessage("Pour", SendMessageOptions.DontRequireReceiver);
                    hit.transform.gameObject.SendMessage("CheckCollider",
                                                         SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            // A raised hose eases back to its starting local rotation.
            concreteHose.localRotation = Quaternion.Slerp(concreteHose.localRotation,
                                                    defaultHoseRotation,
                                                    speedHose * Time.deltaTime);
        }
    }

    /// <summary>
    /// Linear search by reference on the arm transform; returns null when the object is not a
    /// configured arm.
    /// </summary>
    ArmInput FindArm(GameObject arm)
    {
        foreach (ArmInput armInput in armsInputs)
        {
            if (armInput.arm == arm.transform)
            {
                return armInput;
            }
        }

        return null;
    }

    /// <summary>
    /// Blocks only the direction being driven at the moment of contact; an input between 0 and 1
    /// blocks nothing.
    /// </summary>
    void OnCollisionDetected(GameObject obj)
    {
        ArmInput armInput = FindArm(obj);

        if (armInput.input.value == 1)
        {
            armInput.canMoveUp = false;
        }

        if (armInput.input.value == 0)
        {
            armInput.canMoveDown = false;
        }
    }

    /// <summary>
    /// Clears both blocks, whichever one was set.
    /// </summary>
    void OnCollisionFinished(GameObject obj)
    {
        ArmInput armInput = FindArm(obj);

        armInput.canMoveUp   = true;
        armInput.canMoveDown = true;
    }

    /// <summary>
    /// Yaw about world Y from the axis input, with no angle limits.
    /// </summary>
    void Tower()
    {
        float towerInput = CrossPlatformInputManager.GetAxis("ConcretePumpHorizontal");
        ApllyRotation(tower,
                      towerInput,
                      speedTower);
    }

    void Arm()
    {
        foreach (ArmInput armInput in armsInputs)
        {
            float input = armInput.input.value;
            ApllyCurving(armInput.arm,
                         input,
                         armInput.speed,
                         armInput.xRotAxis,
                         armInput.yRotAxis,
                         armInput.zRotAxis,
                         armInput.minAngle,
                         armInput.maxAngle,
                         armInput);
        }
    }

    /// <summary>
    /// Input scales the speed, so partial axis values give partial speed; zero input leaves the
    /// sound flag untouched.
    /// </summary>
    void ApllyRotation(Transform rotator, float input, float speed)
    {
        if (input != 0)
        {
            rotator.eulerAngles += new Vector3(0,
                                               speed * input * Time.deltaTime,
                                               0);
            playHydraulicSound  =  true;

        }
    }

    /// <summary>
    /// Uses trial and revert: rotate one step, measure the signed angle between parent.up and
    /// arm.up, and undo the step if the angle leaves [minAngle, maxAngle]. Returns the input
    /// unchanged.
    /// </summary>
    float ApllyCurving(Transform rotator,
                       float     input,
                       float     speed,
                       bool      xAxis,
                       bool      yAxis,
                       bool      zAxis,
                       float     minAngle,
                       float     maxAngle,
                       ArmInput  armInput)
    {
        Vector3 rotationAxis = Vector3.zero;
        float   rotationStep        = speed;
        if (xAxis)

            rotationAxis = Vector3.right;

        if (yAxis)
            rotationAxis = Vector3.up;

        if (zAxis)
            rotationAxis = Vector3.forward;
        // Value 1 rotates positively, 0 rotates negatively, and any other value does not rotate. A
        // blocked direction zeroes the step but still sets the sound flag.
        if (input == 1)
        {
            playHydraulicSound = true;

            if (!armInput.canMoveUp)
            {
                rotationStep = 0;
            }
        }
        else if (input == 0)
        {
            rotationStep       *= -1;
            playHydraulicSound = true;

            if (!armInput.canMoveDown)
            {
                rotationStep = 0;
            }
        }
        else
        {
            rotationStep = 0;
        }
        // For example, a speed of 30 at dt 0.02 gives a 0.6 degree step.
        rotationStep*= Time.deltaTime;
        Vector3 oldAngle = rotator.localEulerAngles;
        rotator.Rotate(rotationAxis,rotationStep);
        // Cross(parent.right, parent.up) equals parent.forward, so tilting arm.up toward the
        // parent's forward gives positive angles.
        float angleToVertical = DirectionAngle(armInput.parent.up, rotator.up,
                                            Vector3.Cross(armInput.parent.right, armInput.parent.up));

        // An out-of-range step is undone and the sound flag cleared. For example, with limits -10
        // to 80, an angle of 80.4 after a step reverts the arm to its previous pose.
        if (angleToVertical < minAngle || angleToVertical > maxAngle)
        {
            playHydraulicSound = false;
            rotator.Rotate(rotationAxis,-1f*rotationStep);
        } 

        return input;
    }
    
    /// <summary>
    /// Vector3.Angle returns 0 to 180; negating it when 'to' points against 'direction' gives -180
    /// to 180. For example, a 30° tilt away from direction gives -30.
    /// </summary>
    private float DirectionAngle(Vector3 from, Vector3 to, Vector3 direction)
    {
        float angle = Vector3.Angle(from, to);
        return angle * (Vector3.Dot(to, direction) < 0 ? -1 : 1);
    }

    void StopMoving()
    {
        if (GetComponent<Rigidbody>().velocity.magnitude < 0.3f)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    void HydraulicSound(bool enable)
    {
        if (currentHydraulicStatus != enable)
        {
            if (enable)
            {
                hydraulicSound.Play();
            }
            else
            {
                hydraulicSound.Stop();
            }

            currentHydraulicStatus = enable;
        }
    }

    /// <summary>
    /// Each click flips the hose between lowered and raised; Hose performs the motion over the
    /// following steps.
    /// </summary>
    public void OnHoseButtonClicked()
    {
        concreteHoseStatus = !concreteHoseStatus;
        hoseLiftDown       = concreteHoseStatus;
    }

    /// <summary>
    /// Toggles the spray visuals and the pour raycast together; pouring also needs the hose
    /// lowered.
    /// </summary>
    public void OnConcreteButtonClicked()
    {
        concreteStatus = !concreteStatus;
        concreteSpray.SetActive(concreteStatus);
        concreteClicked = concreteStatus;
    }
}
