/*
 * Drives a mobile crane each frame from UI controls. The tower yaws from a cross-platform axis and
 * the boom pitches. The telescopic arms slide along local X, and the hook rope pays out or reels
 * in by shifting the connected anchors of the rope bones' hinge joints. Each Scrollbar acts only
 * at its ends, with 1 for one direction and 0 for the other. All of this runs only while the
 * active GUI screen is a ScreenControl in WORKMODE. The apply steps set playHydraulicSound, and
 * Update starts or stops the audio only when that flag changes.
 */
using UnityEngine;
using Farming;
using UnityStandardAssets.CrossPlatformInput;

public class CraneController : VehicleControl
{
    /// <summary>
    /// Signed hook-to-anchor distance from the latest ApllyHooking call.
    /// </summary>
    public float trossDist;

    [SerializeField]
    private Joystick towerControl;
    [SerializeField]
    private UnityEngine.UI.Scrollbar holeCraneControl;
    [SerializeField]
    private UnityEngine.UI.Scrollbar smallCraneControl;
    [SerializeField]
    private UnityEngine.UI.Scrollbar hookCraneControl;

    [SerializeField]
    private Transform holeCrane;
    [SerializeField]
    private Transform[] telescopicArms;

    [Header("SETTINGS")]
    [SerializeField]
    private float speedOfVehicle = 10f;
    [SerializeField]
    private float speedOfTelecsopic = 10f;
    [SerializeField]
    private float speedOfLifting = 10f;

    [Header("LIMITS")]
    [SerializeField]
    private float[] maxTelescopicLength;
    /// <summary>
    /// Filled in Start from each arm's starting local X, so no arm retracts past where it began.
    /// </summary>
    private float[] minTelescopicLength;
    [SerializeField]
    private float maxLiftingLength = 70f;
    [SerializeField]
    private float minLiftingLength;
    [SerializeField]
    private float maxTrosLength = 15f;

    [SerializeField]
    public Transform hook;
    [SerializeField]
    public Transform ballTransform;
    [SerializeField]
    private Transform trossAnchor;
    [SerializeField]
    private Transform tross;
    [SerializeField]
    private GameObject tower;

    private ConfigurableJoint hookAnchor;

    [Header("AUDIO")]
    [SerializeField]
    private AudioSource hydraulicSound;
    /// <summary>
    /// playHydraulicSound is this frame's request, and currentHydraulicStatus is what the audio was
    /// last set to.
    /// </summary>
    private bool playHydraulicSound;
    private bool currentHydraulicStatus;

    public Transform[] TrossBones;
    private HingeJoint[] TrossBoneJoints;
    GUIController guiControler;

    // Use this for initialization
    void Start()
    {
        guiControler = MainController.instance.GetController<GUIController>();
        // Joints are cached by the same index as TrossBones, so ApllyHooking can move each bone's
        // joint without calling GetComponent every frame.
        TrossBoneJoints = new HingeJoint[TrossBones.Length];
        for (int i = 0; i < TrossBones.Length; i++)
        {
            TrossBoneJoints[i] = TrossBones[i].GetComponent<HingeJoint>();
        }
        hookAnchor = hook.gameObject.GetComponent<ConfigurableJoint>();

        minTelescopicLength = new float[telescopicArms.Length];
        for (int i = 0; i < telescopicArms.Length; i++)
        {
            minTelescopicLength[i] = telescopicArms[i].transform.localPosition.x;
        }
    }

    // Update is called once per frame
    void Update()
    {

        FixBall();

        // Leaving work mode stops the sound and clears the stored status, so the sound restarts
        // when a control moves after work mode resumes.
        if (!(guiControler.activeScreen is ScreenControl) || (guiControler.activeScreen as ScreenControl).ScreenMode != ScreenControl.DrivingMode.WORKMODE)
        {
            HydraulicSound(false);
            currentHydraulicStatus = false;
            return;
        }

        // The flag is reset before the apply calls, so only movement in this frame keeps the sound
        // on.
        playHydraulicSound = false;

        ApllyLifting();
        ApllyTelescopic();
        ApllyHooking();


        if (towerControl.enabled)
        {
            float controlValue = CrossPlatformInputManager.GetAxis("CraneHorizontal");
            if (controlValue != 0f)
            {
                // The angle is rebuilt with zero X and Z, which keeps the tower upright about
                // world Y. Example: speed 10, axis 0.5 and deltaTime 0.02 turn it by 0.1 degree.
                tower.transform.eulerAngles = new Vector3(0f, tower.transform.eulerAngles.y + speedOfVehicle * controlValue * Time.deltaTime, 0f);
                playHydraulicSound = true;
            }
        }

        // Comparing against the stored status avoids calling Play every frame, which would restart
        // the clip.
        if (currentHydraulicStatus != playHydraulicSound)
        {
            HydraulicSound(playHydraulicSound);
            currentHydraulicStatus = playHydraulicSound;
        }
    }

    public void FixBall()
    {
        Vehicle vehicle = GetComponent<Vehicle>();
    }

    private void HookFollowTrossAnchor()
    {

    }

    private void ApllyTelescopic()
    {

        // Because of the exact comparisons, only a scrollbar pushed fully to an end moves the
        // arms. Each arm stops at its own limit and can pass it by up to one frame's step.
        if (smallCraneControl.value == 1)
        {
            for (int i = 0; i < telescopicArms.Length; i++)
            {
                if (telescopicArms[i].transform.localPosition.x < maxTelescopicLength[i])
                {
                    telescopicArms[i].transform.localPosition = telescopicArms[i].transform.localPosition + new Vector3(speedOfTelecsopic * Time.deltaTime, 0f, 0f);
                    playHydraulicSound = true;
                }
            }
        }
        else if (smallCraneControl.value == 0)
        {
            for (int i = 0; i < telescopicArms.Length; i++)
            {
                if (telescopicArms[i].transform.localPosition.x > minTelescopicLength[i])
                {
                    telescopicArms[i].transform.localPosition = telescopicArms[i].transform.localPosition + new Vector3(-speedOfTelecsopic * Time.deltaTime, 0f, 0f);
                    playHydraulicSound = true;
                }
            }
        }
    }

    private void ApllyLifting()
    {
        // Unity reports angles in 0 to 360, so values above 180 are mapped to negatives. For
        // example, 350 becomes -10, which lets the boom angle be compared with limits below zero.
        var axisZEuler = holeCrane.transform.localEulerAngles.z > 180 ? holeCrane.transform.localEulerAngles.z - 360 : holeCrane.transform.localEulerAngles.z;

        // maxLiftingLength and minLiftingLength are compared as angles in degrees.
        if (holeCraneControl.value == 1 && axisZEuler < maxLiftingLength)
        {
            holeCrane.Rotate(0f, 0f, speedOfLifting * Time.deltaTime);
            playHydraulicSound = true;
        }
        else if (holeCraneControl.value == 0 && axisZEuler > minLiftingLength)
        {
            holeCrane.Rotate(0f, 0f, -speedOfLifting * Time.deltaTime);
            playHydraulicSound = true;
        }
    }

    private void ApllyHooking()
    {
        var distance = Vector3.Distance(hook.transform.position, trossAnchor.transform.position);

        // The distance is negated when the hook is above the anchor, so paying out stays allowed
        // there and reeling in is blocked.
        distance = hook.transform.position.y > trossAnchor.transform.position.y ? -distance : distance;

        trossDist = distance;

        var p = hook.transform.position.y;

        // Value 0 pays out rope until the distance reaches maxTrosLength, and value 1 reels in
        // until the hook is within 0.5 units of the anchor.
        if (hookCraneControl.value == 0f && distance < maxTrosLength)
        {
            for (int i = 0; i < TrossBones.Length; i++)
            {
                HingeJoint joint = TrossBoneJoints[i];
                // Each bone's connected anchor shifts along X at 0.15 units per second when paying
                // out and 0.1 when reeling in, so the two directions run at different rates.
                joint.connectedAnchor += Vector3.left * Time.deltaTime * 0.15f;
            }

            playHydraulicSound = true;
        }
        else if (hookCraneControl.value == 1f && distance > 0.5)
        {
            for (int i = 0; i < TrossBones.Length; i++)
            {
                HingeJoint joint = TrossBoneJoints[i];
                joint.connectedAnchor += Vector3.right * Time.deltaTime * 0.1f;
            }

            playHydraulicSound = true;
        }
    }

    private void HydraulicSound(bool enable)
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
}
