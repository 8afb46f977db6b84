/*
 * Orbits a camera around `target` from touch input: a one-finger drag turns the yaw `x` and the
 * clamped pitch `y`, and a two-finger pinch changes `distance` within `minDist` and `maxDist`.
 * Each LateUpdate rebuilds the camera's rotation and position from these three values, so anything
 * that changes `x`, `y` or `distance` moves the camera on the next frame. Init must run first: it
 * reads the current car, sets the first angles and saves the start view from `Camera.main` one
 * second later. Idle tracking schedules a flag that lets SetPosition ease the rotation back to
 * that saved view.
 */
using UnityEngine;

public class RCCCameraOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;

    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -5f;
    public float yMaxLimit = 80f;
    public float heightKoef = 2f;
    public float minDist = 10f;
    public float maxDist = 50f;

    private float x = 0.0f;
    private float y = 0.0f;

    private Transform transform;



    Transform playerTransform;

    Vector3 angles;

    private bool isFirstTap = true;
    private bool isCanSetPosition = true;
    private bool isSetPositionNow = false;
    private Transform startPosition;

    public float k = 1f;


    public void Init()
    {
        transform = GetComponent<Transform>();

        playerTransform = Farming.MainController.instance.GetController<Farming.PlayerController>().currentCar.transform;
        angles = playerTransform.rotation.eulerAngles;
        x = angles.y;
        // Starts the pitch above the car's own pitch by eight times the height factor; with
        // `heightKoef` 2 that adds 16 degrees.
        y = angles.x + heightKoef * 8;

        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }

        // The marker is a child of the car, so the saved view stays fixed relative to the car as
        // it drives.
        CreateStartPositionObject();
        Invoke("SaveStartPosition", 1f);

    }

    private void CreateStartPositionObject()
    {
        startPosition = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
        startPosition.GetComponent<MeshRenderer>().enabled = false;
        startPosition.GetComponent<Collider>().enabled = false;
        startPosition.SetParent(playerTransform);
        startPosition.name = "CamStartPosition";
    }

    private void SaveStartPosition()
    {
        startPosition.position = Camera.main.transform.position;
        startPosition.rotation = Camera.main.transform.rotation;
    }

    Quaternion rotation;
    Vector3 position;

    float xAxis;
    float yAxis;
    Touch touchZero;
    Touch touchOne;
    Vector2 touchZeroPrevPos;
    Vector2 touchOnePrevPos;

    float prevTouchDeltaMag;
    float touchDeltaMag;
    float deltaMagnitudeDiff;

    int xK;
    int yK;

    void LateUpdate()
    {
        if (target)
        {
            rotation = GetComponent<Transform>().rotation;
            position = GetComponent<Transform>().position;

            if (Input.GetMouseButton(0))
            {
                // The first frame of a press only clears this flag, so drag input is applied from
                // the second held frame on.
                if (isFirstTap)
                    isFirstTap = false;
                else
                {
                    if (Input.touchCount < 2)
                    {
                        //Camera movement around object
                        xAxis = Mathf.Clamp(CnControls.CnInputManager.GetAxis("HorizontalTouch"), -1f, 1f);
                        yAxis = Mathf.Clamp(CnControls.CnInputManager.GetAxis("VerticalTouch"), -1f, 1f);

                        // The 0.02 factor scales speed to degrees per frame: a full axis of 1 with
                        // `xSpeed` 250 adds 5 degrees of yaw.
                        x += xAxis * xSpeed * 0.02f;
                        y += -yAxis * ySpeed * 0.02f;

                        y = ClampAngle(y, yMinLimit, yMaxLimit);
                    }
                    else if (Input.touchCount == 2)
                    {
                        touchZero = Input.GetTouch(0);
                        touchOne = Input.GetTouch(1);

                        touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                        touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                        prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                        touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                        // Fingers moving apart make this negative, which brings the camera closer:
                        // a gap growing from 200 to 220 pixels gives -20 and cuts `distance` by
                        // 10.
                        deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

                        distance += deltaMagnitudeDiff * 0.5f;
                    }
                }
            }

            // Clamped every frame, including frames without input, so outside changes to
            // `distance` or `minDist` also end up inside the limits.
            distance = Mathf.Clamp(distance, minDist, maxDist);

            //If player is not rotating camera
            if (Mathf.Abs(CnControls.CnInputManager.GetAxis("HorizontalTouch")) <= 0.1f &&
                Mathf.Abs(CnControls.CnInputManager.GetAxis("VerticalTouch")) <= 0.1f)
            {
                isFirstTap = true;
                // Only one delayed call is scheduled per idle spell; any axis movement above 0.1
                // clears the flag in the branch below.
                if (isCanSetPosition)
                {
                    isCanSetPosition = false;
                    Invoke("StartSetPosition", 5f);
                }
            }
            else
            {
                isSetPositionNow = false;
                isCanSetPosition = true;
            }
            SetPosition();

            rotation = Quaternion.Euler(y, x, 0);
            // Places the camera `distance` behind the target along the view direction and raises
            // it by `heightKoef`; with both angles 0, distance 10 and height 2, that is 10 units
            // toward -z and 2 up.
            position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position + Vector3.up * heightKoef;

            GetComponent<Transform>().rotation = rotation;
            GetComponent<Transform>().position = position;
        }
    }

    void StartSetPosition()
    {
        isSetPositionNow = true;
    }

    void SetPosition()
    {
        if (isSetPositionNow)
        {
            // Eases a share of the way toward the saved rotation each call, then reads the eased
            // angles back into `x` and `y`.
            transform.rotation = Quaternion.Lerp(transform.rotation, startPosition.rotation, Time.deltaTime * k);

            x = transform.rotation.eulerAngles.y;
            y = transform.rotation.eulerAngles.x;
        }
    }

    /// <summary>
    /// Wraps by at most one turn before clamping: 370 becomes 10, which then lies inside -5 to 80.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
        {
            angle += 360F;
        }

        if (angle > 360F)
        {
            angle -= 360F;
        }

        return Mathf.Clamp(angle, min, max);
    }
}
