/*
 * Drives a tracked pile driver in two modes, chosen by the mode of the active control screen. In
 * drive mode, Update only scrolls the track textures from rigidbody velocity and steering input,
 * keeps the body non-kinematic and stops the hydraulic sound. Otherwise it freezes the body once
 * it is nearly still, rotates the tower from an axis input, and runs drilling, hook winching and
 * tube movement from three scrollbars. Each of those steps sets the shared playHydraulicSound
 * flag, and the sound is started or stopped only when that flag differs from the last applied
 * status. The drill and the tube limit each other's travel through an offset captured in Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class PileDriverController : Farming.VehicleControl
{
    public float vtest;

    [Header("VEHICLE COMPONENTS")]
    [SerializeField]
    private Transform arm;

    [SerializeField] private Transform tower;
    [SerializeField] private Transform drill;
    [SerializeField] private Material   leftTrack, rightTrack;
    [SerializeField] private Transform  hook;
    [SerializeField] private Transform  trossAnchor;
    /// <summary>
    /// Scaled along Y by ApllyHooking to lengthen or shorten the cable; the hook is snapped to its
    /// first child every work frame.
    /// </summary>
    [SerializeField] private Transform  tross;
    [SerializeField] private Transform  drillTubeAnchor, drillAnchor;
    /// <summary>
    /// Drill and tube both move along local Y, and their starting gap is cached in drillTubeOffset.
    /// </summary>
    [SerializeField] private Transform  tube, tubeAnchor, tubeAnchorTower;

    [Header("VEHICLE SETTINGS")]
    [SerializeField] private float minDrillPosition;
    [SerializeField] private float maxDrillPosition;
    /// <summary>
    /// Upper bound on the signed hook-to-anchor distance when paying out cable; the lower bound is
    /// a fixed 7 in ApllyHooking.
    /// </summary>
    [SerializeField] private float maxTrosLength;
    [SerializeField] private float minTubePosition;
    [SerializeField] private float maxTubePosition;
    [SerializeField] private float speedTower;
    [SerializeField] private float speedDrill;
    /// <summary>
    /// Degrees per second about the drill's local Y while drillControls sits at either end.
    /// </summary>
    [SerializeField] private float speedRotDrill;
    [SerializeField] private float speedHook;
    [SerializeField] private float speedRotTubing;
    [SerializeField] private float speedMovTubing;

    /// <summary>
    /// These scrollbars act as three-state switches: only the exact values 0 and 1 cause movement,
    /// and any value in between is idle.
    /// </summary>
    [Header("VEHICLE INPUT")]
    [SerializeField]
    private Scrollbar drillControls;

    [SerializeField] private Scrollbar tubeControls;
    [SerializeField] private Scrollbar hookCraneControl;

    [Header("AUDIO")]
    [SerializeField]
    private AudioSource hydraulicSound;

    /// <summary>
    /// CorrectZoneHandler compares incoming messages to this string; an exact match sets
    /// inCorrectZone and any other message clears it.
    /// </summary>
    [Header("KEYS")]
    [SerializeField] private string keyInCorrectZone;

    /// <summary>
    /// playHydraulicSound is rebuilt every work frame by the steps that move parts;
    /// currentHydraulicStatus is the state last sent to the AudioSource.
    /// </summary>
    private bool playHydraulicSound, currentHydraulicStatus;
    /// <summary>
    /// Found among this object's children in Start; ApllyYTransform switches its canDeform flag for
    /// the drill.
    /// </summary>
    private Deformer deformer;
    private bool inCorrectZone;
    /// <summary>
    /// Tube Y minus drill Y at Start. For example, tube 160 and drill 150 give 10, so the drill may
    /// rise only to tube Y minus 10 and the tube may drop only to drill Y plus 10.
    /// </summary>
    private float drillTubeOffset;
    /// <summary>
    /// drillUnderTerrain is recomputed each work frame; currentDrillTerrainStatus holds the value
    /// last reflected on DrillButton, so the button changes once per transition.
    /// </summary>
    private bool  drillUnderTerrain;
    private bool  currentDrillTerrainStatus;

    [SerializeField] private Button DrillButton;

    private Farming.GUIController guiController;


    void Start()
    {
        // Cached once; Update dereferences it every frame.
        guiController = Farming.MainController.instance.GetController<Farming.GUIController>();
        InitializeSettings();
        FindDeformer();
        Subscribing();
    }

    void OnDestroy()
    {
        Unsubscribing();
    }


    private void Subscribing()
    {
    }

    private void Unsubscribing()
    {
    }

    private void InitializeSettings()
    {
        currentDrillTerrainStatus = false;
        drillUnderTerrain         = false;
        inCorrectZone             = false;
        currentHydraulicStatus    = false;
        // Captured once from the scene layout; afterwards this gap is kept as the shared limit
        // between drill and tube.
        drillTubeOffset           = tube.localPosition.y - drill.localPosition.y;
    }

    private void CorrectZoneHandler(string message)
    {
        if (message == keyInCorrectZone)
        {
            inCorrectZone = true;
        }
        else
        {
            inCorrectZone = false;
        }
    }

    /// <summary>
    /// SetParent with one argument keeps the object's world position while changing its parent.
    /// </summary>
    private void OnAttachTry(Transform obj, Transform newParent)
    {
        obj.SetParent(newParent);
    }

    void Update()
    {
        // In drive mode the arm controls are ignored. The sound is stopped and its status reset,
        // so the first later work frame that moves something starts it again.
        if (guiController.activeScreen is Farming.ScreenControl &&
            (guiController.activeScreen as Farming.ScreenControl).ScreenMode ==
            Farming.ScreenControl.DrivingMode.DRIVEMODE)
        {
            ApllyTrackOffset();
            GetComponent<Rigidbody>().isKinematic = false;
            HydraulicSound(false);
            currentHydraulicStatus = false;
            return;
        }

        // Outside drive mode the body becomes kinematic once slower than 0.3 units per second, and
        // only the drive-mode branch sets it back.
        if (GetComponent<Rigidbody>().velocity.magnitude < 0.3f)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }

        // Reset here; any step below that moves a part sets it back to true.
        playHydraulicSound = false;
        float towerInput   = CnControls.CnInputManager.GetAxis("PileDriverMovingHorizontal");

        // Tower rotation is locked while the drill is below the terrain threshold.
        if (drillUnderTerrain)
            towerInput = 0;

        if (towerInput != 0)
        {
            // Rotates about world Y by speedTower degrees per second, scaled by the axis value, so
            // a partial input gives partial speed.
            tower.eulerAngles += new Vector3(0,
                                             speedTower * towerInput * Time.deltaTime,
                                             0);
            playHydraulicSound = true;
        }

        // Drilling runs before tubing, so the tube's floor uses the drill position already moved
        // this frame, while the drill's ceiling uses the tube position from the previous frame.
        ApllyDrilling();
        ApllyHooking();
        ApllyTubing();

        if (currentHydraulicStatus != playHydraulicSound)
        {
            HydraulicSound(playHydraulicSound);
            currentHydraulicStatus = playHydraulicSound;
        }

        // Each change of drillUnderTerrain flips the button between enabled and white and disabled
        // and gray. Starting from an enabled button, going under disables it and coming back up
        // re-enables it.
        if (currentDrillTerrainStatus != drillUnderTerrain)
        {
            currentDrillTerrainStatus = drillUnderTerrain;
            if (DrillButton.enabled)
            {
                DrillButton.enabled     = false;
                DrillButton.image.color = Color.gray;
            }
            else
            {
                DrillButton.enabled     = true;
                DrillButton.image.color = Color.white;
            }
        }
    }

    private void ApllyHooking()
    {
        // The distance is made negative when the hook is above the anchor, so in that case it can
        // never exceed 7 and reeling in stops.
        float trosLenght = Vector3.Distance(hook.transform.position, trossAnchor.transform.position);
        trosLenght = hook.transform.position.y > trossAnchor.transform.position.y ? -trosLenght : trosLenght;
        float actualPosHook = hook.transform.position.y;
        // Value 0 pays out cable by growing the Y scale up to maxTrosLength; value 1 reels in down
        // to a length of 7.
        if (hookCraneControl.value == 0 && trosLenght < maxTrosLength)
        {
            tross.transform.localScale += speedHook * Vector3.up * Time.deltaTime;
            playHydraulicSound         =  true;
        }
        else if (hookCraneControl.value == 1 && trosLenght > 7)
        {
            tross.transform.localScale += speedHook * Vector3.down * Time.deltaTime;
            playHydraulicSound         =  true;
        }

        // Done every work frame, even with no input, so the hook keeps following the cable end.
        hook.transform.position = tross.GetChild(0).transform.position;
    }

    private void ApllyDrilling()
    {
        // Drill ceiling is the tube position minus the stored gap, capped by maxDrillPosition. For
        // example, tube 170, offset 10 and max 165 give 160.
        float tubePos = tube.localPosition.y - drillTubeOffset;
        tubePos     = Mathf.Min(tubePos, maxDrillPosition);
        // The true flag makes lowering the drill drive the deformer.
        ApllyYTransform(drillControls, drill, minDrillPosition, tubePos, speedDrill, true);
        // Spin is applied whenever the scrollbar is at an end, even when the drill is already at a
        // travel limit.
        ApplyYRotation(drillControls, drill, speedRotDrill);


        // Below local Y 145 the drill counts as under terrain, which locks the tower and toggles
        // the drill button.
        if (drill.localPosition.y < 145f)
        {
            drillUnderTerrain = true;
        }
        else
        {
            drillUnderTerrain = false;
        }
    }

    private void ApllyTubing()
    {
        // Tube floor is drill Y plus the gap, but never below minTubePosition. For example, drill
        // 150, offset 10 and min 155 give 160.
        float drillPos = drill.localPosition.y + drillTubeOffset;
        drillPos = Mathf.Max(minTubePosition, drillPos);
        ApllyYTransform(tubeControls, tube, drillPos, maxTubePosition, speedMovTubing, false);
    }

    /// <summary>
    /// Moves obj along local Y at speedMovement per second. Each bound is checked before the step
    /// is taken, so the last step can pass minPos or maxPos by up to one frame's movement.
    /// </summary>
    void ApllyYTransform(Scrollbar control,
                         Transform obj,
                         float minPos,
                         float maxPos,
                         float speedMovement,
                         bool deformator)
    {
        float currentPos = obj.localPosition.y;

        if (control.value == 1 && currentPos < maxPos)
        {
            obj.transform.localPosition += new Vector3(0,
                                                       speedMovement * Time.deltaTime,
                                                       0);
            playHydraulicSound          =  true;
        }
        else if (control.value == 0 && currentPos > minPos)
        {
            obj.transform.localPosition -= new Vector3(0,
                                                       speedMovement * Time.deltaTime,
                                                       0);
            playHydraulicSound          =  true;

            // For the drill, lowering sets canDeform from inCorrectZone. When the drill neither
            // rises nor lowers, canDeform is cleared. While the drill rises, canDeform keeps its
            // previous value.
            if (deformator)
            {
                if (inCorrectZone)
                {
                    deformer.canDeform = true;
                }
                else
                {
                    deformer.canDeform = false;
                }
            }
        }
        else if (deformator)
        {
            deformer.canDeform = false;
        }
    }

    /// <summary>
    /// Spins obj about local Y, positive at value 1 and negative at value 0, with no angle bounds.
    /// </summary>
    void ApplyYRotation(Scrollbar control, Transform obj, float speedRotation)
    {
        if (control.value == 1)
        {
            obj.transform.localEulerAngles += new Vector3(0,
                                                          speedRotation * Time.deltaTime,
                                                          0);
            playHydraulicSound             =  true;
        }
        else if (control.value == 0)
        {
            obj.transform.localEulerAngles -= new Vector3(0,
                                                          speedRotation * Time.deltaTime,
                                                          0);
            playHydraulicSound             =  true;
        }
    }

    /// <summary>
    /// Plain Play or Stop. The work path calls it only when the flag changes, while the drive path
    /// calls Stop every frame.
    /// </summary>
    void HydraulicSound(bool enable)
    {
        if (enable)
        {
            hydraulicSound.Play();
        }
        else
        {
            hydraulicSound.Stop();
        }
    }

    /// <summary>
    /// Scrolls the V offset of both track materials by the speed magnitude, choosing the direction
    /// from throttle or forward velocity. It then adds opposite offsets for steering, so the tracks
    /// counter-rotate.
    /// </summary>
    void ApllyTrackOffset()
    {
        float spin            = CnControls.CnInputManager.GetAxis("Vertical");
        float steerCar        = CnControls.CnInputManager.GetAxis("Horizontal");
        float currentVelocity = GetComponent<Rigidbody>().velocity.magnitude;
        float forwardVelocity = Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward);

        // Forward is tested first, so forward throttle wins even while the vehicle rolls backward.
        // Velocities within ±0.03 count as stopped unless throttle is applied.
        if (spin > 0 || forwardVelocity > 0.03f)
        {
            leftTrack.mainTextureOffset  += new Vector2(0, -currentVelocity * Time.deltaTime);
            rightTrack.mainTextureOffset += new Vector2(0, -currentVelocity * Time.deltaTime);
        }
        else if (spin < 0 || forwardVelocity < -0.03f)
        {
            leftTrack.mainTextureOffset  -= new Vector2(0, -currentVelocity * Time.deltaTime);
            rightTrack.mainTextureOffset -= new Vector2(0, -currentVelocity * Time.deltaTime);
        }

        // Steering at full input shifts the left track by -3·dt and the right by +3·dt regardless
        // of speed, so the tracks also animate when turning in place.
        leftTrack.mainTextureOffset  -= new Vector2(0, steerCar * 3 * Time.deltaTime);
        rightTrack.mainTextureOffset += new Vector2(0, steerCar * 3 * Time.deltaTime);
    }

    /// <summary>
    /// Takes the first Deformer on this object or its children.
    /// </summary>
    void FindDeformer()
    {
        deformer = GetComponentInChildren<Deformer>();
    }
}
