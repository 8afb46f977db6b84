/*
 * Controls a tower crane. In Update the tower yaws from a CnControls axis and the hook base slides
 * along its arm. In FixedUpdate the rope transform is scaled to move the hook, and the hook model
 * is placed on the hook arm. Both ArmInput controls treat 0.5 as idle, with 1 and 0 moving in
 * opposite directions. Any movement sets playHydraulicSound, and HydraulicSound at the end of
 * Update plays or stops the audio only on a change and then clears the flag.
 */
using UnityEngine;
using Farming;

public class CraneTowerController : VehicleControl
{
    /// <summary>
    /// Overwritten by both HookBase and Hook, so it holds whichever value was computed last.
    /// </summary>
    public float testLength;
    [Header("VEHICLE COMPONENTS")]
    [SerializeField]
    private Transform tower;
    [SerializeField]
    private Transform hookModel;
    [SerializeField]
    private Transform tross;
    [SerializeField]
    private Transform trossAnchor;

    [SerializeField]
    private ArmInput hookBase;
    [SerializeField]
    private ArmInput hook;

    [Header("VEHICLE SETTINGS")]
    [SerializeField]
    private float speedTower;

    [Header("AUDIO")]
    [SerializeField]
    private AudioSource hydraulicSound;
    private bool playHydraulicSound;
    private bool currentHydraulicStatus;
    GUIController guiControler;
    // Use this for initialization
    void Start()
    {
        guiControler = MainController.instance.GetController<GUIController>();
        InitializeSettings();
    }

    private void InitializeSettings()
    {
        currentHydraulicStatus = false;
    }

    // Update is called once per frame
    void Update()
    {
        Tower();
        HookBase();

        // Hook runs in FixedUpdate, so a hook movement sets the flag there and this call picks it
        // up in the next Update.
        HydraulicSound(playHydraulicSound);
    }

    private void Tower()
    {
        float inputX = CnControls.CnInputManager.GetAxis("CraneTowerHorizontal");

        ApllyYRotation(tower, inputX, speedTower);
    }

    private void UpdateHookModelPosition()
    {
        hookModel.position = hook.arm.position;
    }

    private void FixedUpdate()
    {
        Hook();

        UpdateHookModelPosition();
    }

    private void HookBase()
    {
        float inputY = hookBase.input.value;

        // Only the exact midpoint counts as idle. Values other than 0, 0.5 and 1 get past this
        // check but match neither branch below.
        if (inputY == 0.5f)
            return;

        Vector3 moveAxis = Vector3.zero;

        // The enabled axes are summed, so enabling two gives a diagonal step about 1.41 times
        // speed per second.
        if (hookBase.xMoveAxis) moveAxis += Vector3.right;
        if (hookBase.yMoveAxis) moveAxis += Vector3.up;
        if (hookBase.zMoveAxis) moveAxis += Vector3.forward;

        float armLenght = (Vector3.Magnitude(hookBase.arm.localPosition));
        testLength = armLenght;
        // The length is measured from the parent's origin and signed by Z, so an arm behind its
        // parent has a negative length and is compared with minLength as such.
        armLenght = hookBase.arm.localPosition.z >= 0 ? armLenght : -armLenght;

        if (inputY == 1f && armLenght < hookBase.maxLength)
        {
            hookBase.arm.localPosition += moveAxis * hookBase.speed * Time.deltaTime;
        }
        else if (inputY == 0f && armLenght > hookBase.minLength)
        {
            hookBase.arm.localPosition -= moveAxis * hookBase.speed * Time.deltaTime;
        }
    }

    private void Hook()
    {
        float inputY = hook.input.value;

        if (inputY == 0.5f)
            return;

        // The distance is negative when the hook model is above the anchor, which keeps lowering
        // possible there.
        float armLenght = Vector3.Distance(hook.arm.position, trossAnchor.transform.position);
        armLenght = hookModel.position.y > trossAnchor.transform.position.y ? -armLenght : armLenght;
        testLength = armLenght;
        var p = hookModel.position.y;
        if (inputY == 0f && armLenght < hook.maxLength )
        {
            // Input 0 grows the rope's Y scale by hook.speed per second until the hook is
            // maxLength away, and input 1 shrinks it down to minLength.
            tross.transform.localScale += hook.speed * Vector3.up *  Time.deltaTime;
            playHydraulicSound = true;
        }
        else if(inputY == 1f && armLenght > hook.minLength)
        {
            tross.transform.localScale += hook.speed * Vector3.down * Time.deltaTime;
            playHydraulicSound = true;
        }
    }

    private void ApllyYRotation(Transform rotator, float input, float speed)
    {
        if (input != 0f)
        {
            rotator.eulerAngles = rotator.eulerAngles + new Vector3(0f, speed * input * Time.deltaTime, 0f);
            playHydraulicSound = true;
        }
    }

    private void HydraulicSound(bool enable)
    {
        if (enable && !currentHydraulicStatus)
        {
            hydraulicSound.Play();
        }
        else if (!enable && currentHydraulicStatus)
        {
            hydraulicSound.Stop();
        }

        // The flag is cleared after each call, so every frame must set it again to keep the sound
        // playing.
        currentHydraulicStatus = enable;
        playHydraulicSound = false;
    }
}
