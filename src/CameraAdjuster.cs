/*
 * Follows camera points on the player's current car. Each frame, LateUpdate copies the selected
 * CameraPoint's position and rotation onto this object, and SetNextCamera steps through the car's
 * CamerasContainer points in order.
 */
using UnityEngine;

public class CameraAdjuster : MonoBehaviour
{
    private int curCameraId = -1;
    public CameraPoint currentPoint;
    private Transform transform;
    private CamerasContainer camerasContainer;
    private bool isSuccessSetNextCamera = false;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    private void Start()
    {
        
    }

    public void Init()
    {
        camerasContainer = Farming.MainController.instance.GetController<Farming.PlayerController>().currentCar.GetComponentInChildren<CamerasContainer>();
        // Set to -1 so that the next SetNextCamera selects index 0.
        curCameraId = -1;
    }

    private void OnEnable()
    {
        var currentContainer = Farming.MainController.instance.GetController<Farming.PlayerController>().currentCar.GetComponentInChildren<CamerasContainer>();
        // Re-initialises and picks the first point only when the car's container differs from the
        // one found at the last Init.
        if (currentContainer != camerasContainer)
        {
            Init();
            SetNextCamera();
        }
    }

    public void SetNextCamera()
    {
        curCameraId++;
        isSuccessSetNextCamera = false;
        // Past the last point, the flag stays false and currentPoint keeps its previous value.
        if (camerasContainer.points.Length > curCameraId)
        {
            currentPoint = camerasContainer.points[curCameraId];
            isSuccessSetNextCamera = true;
        }
    }

    public bool GetIsSuccessSetNextCamera()
    {
        return isSuccessSetNextCamera;
    }

    public void LateUpdate()
    {
        if (currentPoint)
        {
            transform.position = currentPoint.transform.position;
            transform.eulerAngles = currentPoint.transform.eulerAngles;
        }
    }
}
