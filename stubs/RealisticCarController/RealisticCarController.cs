// Stand-in for Realistic Car Controller (RCC): plain fields; a controlled car with a running engine drives by the input axes.
using UnityEngine;

public class RCCUIController : MonoBehaviour
{
    public float input;
}

public class RCCCarControllerV2 : MonoBehaviour
{
    private const float DriveSpeed = 10f;
    private const float TurnSpeed = 60f;

    public bool canControl = true;
    public bool engineRunning;
    public RCCUIController rightArrowUI;
    public RCCUIController leftArrowUI;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    private void Update()
    {
        if (!canControl || !engineRunning) return;
        float vertical = Input.GetAxis("Vertical");
        float horizontal = Input.GetAxis("Horizontal");
        if (vertical == 0f) return;
        // Moves the transform directly at fixed speeds in this stub, unlike RCC, which drives the
        // car through wheel colliders and physics.
        transform.rotation = transform.rotation * Quaternion.Euler(0f, horizontal * Mathf.Sign(vertical) * TurnSpeed * Time.deltaTime, 0f);
        transform.position += transform.forward * (vertical * DriveSpeed * Time.deltaTime);
    }
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance = 6f;
    public float height = 2f;
    public float heightOffset;
    public bool isWithTrailer;

    public void Init() { }
}

public class RCCCamManager : MonoBehaviour
{
    public void ChangeCamera() { }
}

public class RCCAICarController : MonoBehaviour { }

public class RCCTruckTrailer : MonoBehaviour
{
    public RCCCarControllerV2 carController;
}
