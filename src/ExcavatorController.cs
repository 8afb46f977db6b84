/*
 * Drives an excavator from on-screen controls, choosing one of two modes each frame from the GUI
 * controller's active screen. When that screen is a ScreenControl in DRIVEMODE, only the
 * track textures scroll, the body's physics is turned on and the hydraulic sound stops. Otherwise
 * the tower yaws from a joystick axis, and the hole arm, small arm and scoop each rotate from
 * their scrollbars within ranges set around their start values. A per-frame flag records whether
 * anything moved, and the hydraulic sound starts or stops only when that flag changes.
 */
using CnControls;
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorController : VehicleControl
{
    [Header("SETTINGS")]
    [SerializeField] private float speedOfExcavator = 10f;
    [SerializeField] private float speedOfArm = 10f;
    [SerializeField] private float speedOfScoop = 50f;

    [Header("LIMITS")]
    [SerializeField] private float holeArmMaxAngle = 30f;
    [SerializeField] private float holeArmMinAngle = -30f;
    [SerializeField] private float smallArmMaxAngle = 30f;
    [SerializeField] private float smallArmMinAngle = -30f;
    [SerializeField] private float scoopMaxAngle = 30f;
    [SerializeField] private float scoopMinAngle = -30f;

    [SerializeField] private Rigidbody holeArmRigidbody;
    [SerializeField] private Rigidbody smallArmRigidbody;
    [SerializeField] private Rigidbody scoopRigidbody;

    [SerializeField] private Transform holeArm;
    [SerializeField] private Transform smallArm;
    [SerializeField] private Transform scoop;

    [SerializeField] private Scrollbar holeArmControls;
    [SerializeField] private Scrollbar smallArmControls;
    [SerializeField] private Scrollbar scoopControls;
    [SerializeField] Transform tower;
    [SerializeField] private Material leftTrack;
    [SerializeField] private Material rightTrack;

    [Header("Audio")]
    [SerializeField] private AudioSource hydraulicSound;

    private float initialHoleArmAngle;
    private float initialSmallArmAngle;
    private float initialScoopAngle;
    private bool playHydraulicSound;
    private bool currentHydraulicStatus;

    private GUIController guiController;

    private ScoopController m_scoopController;

    private void Awake()
    {
        m_scoopController = GetComponent<ScoopController>();
    }

    private void Start()
    {
        // Needs MainController.instance with a GUIController registered before Start, because
        // Update dereferences guiController every frame.
        guiController = MainController.instance.GetController<GUIController>();

        initialHoleArmAngle = Mathf.DeltaAngle(0f, holeArm.localEulerAngles.z);
        initialSmallArmAngle = Mathf.DeltaAngle(0f, smallArm.localEulerAngles.z);
        initialScoopAngle = Mathf.DeltaAngle(0f, scoop.localEulerAngles.z);
        currentHydraulicStatus = false;
    }

    private void Update()
    {
        // The cast yields null for any other screen type, so only a ScreenControl in DRIVEMODE
        // mode enters the driving branch.
        if (guiController.activeScreen as ScreenControl!= null && (guiController.activeScreen as ScreenControl).ScreenMode==ScreenControl.DrivingMode.DRIVEMODE)
        {
            ApllyTrackOffset();
            // Driving mode turns physics back on after the arm mode below may have frozen it, and
            // it returns before any arm input is read.
            GetComponent<Rigidbody>().isKinematic = false;
            HydraulicSound(false);
            currentHydraulicStatus = false;
            return;
        }

        // In arm mode, a body moving slower than 0.3 units per second is made kinematic so physics
        // stops moving it. It stays kinematic until the driving branch clears the flag.
        if (GetComponent<Rigidbody>().velocity.magnitude<0.3f)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }

        // Reset every frame; the tower and any arm that moves set it back to true.
        playHydraulicSound = false;

        float towerInput = CnInputManager.GetAxis("ExcavatorHorizontal");
        if (towerInput != 0)
        {
            // Rewrites the whole world rotation with only the yaw changed, which zeroes any pitch
            // or roll. For example, axis 0.5 at 10 degrees per second over a 0.02 s frame adds 0.1
            // degree.
            tower.transform.eulerAngles = new Vector3(0, tower.transform.eulerAngles.y + speedOfExcavator * towerInput * Time.deltaTime, 0);
            playHydraulicSound = true;
        }

        // Both arms share speedOfArm, while the scoop uses speedOfScoop.
        ApllyRotationTransform(holeArmControls, holeArm, initialHoleArmAngle + holeArmMinAngle, holeArmMaxAngle + initialHoleArmAngle, speedOfArm);
        ApllyRotationTransform(smallArmControls, smallArm, initialSmallArmAngle + smallArmMinAngle, smallArmMaxAngle + initialSmallArmAngle, speedOfArm);
        ApllyRotationTransform(scoopControls, scoop, initialScoopAngle + scoopMinAngle, scoopMaxAngle + initialScoopAngle, speedOfScoop);


        // Play or Stop is called only when the state changes, so the clip is not restarted every
        // frame. currentHydraulicStatus starts false, so the first frame with movement plays it.
        if (currentHydraulicStatus != playHydraulicSound)
        {
            HydraulicSound(playHydraulicSound);
            currentHydraulicStatus = playHydraulicSound;
        }
    }

    private void ApllyRotationRigidbody(Scrollbar control, Rigidbody rotator, float minAngle, float maxAngle, float speed)
    {
        float curAngle = (rotator.transform.localEulerAngles.z > 180f) ? rotator.transform.localEulerAngles.z - 360f : rotator.transform.localEulerAngles.z;
        float rotationSign = 0;
        if (control.value == 1 && curAngle < maxAngle)
        {
            rotationSign = 1;
        }
        else if (control.value == 0 && curAngle > minAngle)
        {
            rotationSign = -1;
        }

        var deltaRotation = new Vector3(speed, 0f, 0f);
        var deltaQ = Quaternion.Euler(deltaRotation * Time.deltaTime * rotationSign);
        rotator.MoveRotation(rotator.rotation * deltaQ);
    }

    /// <summary>
    /// Moves only at the scrollbar's ends: exactly 1 turns the part up by speed·deltaTime around
    /// local z, exactly 0 turns it down, and any value in between leaves it still. The z angle is
    /// first mapped from 0..360 into -180..180, so 350 reads as -10 and is compared with limits
    /// such as -30..30. The check happens before the step, so a part can pass a limit by up to one
    /// frame's step.
    /// </summary>
    private void ApllyRotationTransform(Scrollbar control, Transform rotator, float minAngle, float maxAngle, float speed)
    {
        float curAngle = (rotator.transform.localEulerAngles.z > 180f) ? rotator.transform.localEulerAngles.z - 360f : rotator.transform.localEulerAngles.z;
        if (control.value == 1 && curAngle < maxAngle)
        {
            rotator.localEulerAngles = new Vector3(rotator.localEulerAngles.x, rotator.localEulerAngles.y, rotator.localEulerAngles.z + speed * Time.deltaTime);
            playHydraulicSound = true;
        }
        else if (control.value == 0 && curAngle > minAngle)
        {
            rotator.localEulerAngles = new Vector3(rotator.localEulerAngles.x, rotator.localEulerAngles.y, rotator.localEulerAngles.z - speed * Time.deltaTime);
            playHydraulicSound = true;
        }
    }

    private void HydraulicSound(bool enable)
    {
        if (enable)
            hydraulicSound.Play();
        else
            hydraulicSound.Stop();
    }

    /// <summary>
    /// While the forward input is pushed or the body moves forward faster than 0.03, both track
    /// materials scroll forward by its speed; while the input is pulled back or the body moves
    /// backward that fast, they scroll the other way.
    /// The horizontal axis then adds opposite offsets to the two tracks: moveH 1 over a 0.02 s
    /// frame shifts the left track by -0.06 and the right by +0.06.
    /// </summary>
    private void ApllyTrackOffset()
    {
        float moveF = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("ExcavatorMovingVertical");
        float moveH = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("ExcavatorMovingHorizontal");
        float moveSpeed = Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward);

        if (moveF>0 || moveSpeed > 0.03f)
        {
            leftTrack.mainTextureOffset += new Vector2(0, - GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
            rightTrack.mainTextureOffset += new Vector2(0, - GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
        }
        else
          if (moveF <0 || moveSpeed < -0.03f)
        {
            leftTrack.mainTextureOffset -= new Vector2(0, -GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
            rightTrack.mainTextureOffset -= new Vector2(0, -GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime);
        }

        leftTrack.mainTextureOffset -= new Vector2(0, moveH * 3 * Time.deltaTime);
        rightTrack.mainTextureOffset += new Vector2(0, moveH * 3 * Time.deltaTime);


    }
}
