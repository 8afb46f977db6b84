/*
 * Collects the CameraPoints on this object and its children at Awake.
 */
using UnityEngine;

public class CamerasContainer : MonoBehaviour
{
    public CameraPoint[] points;

    private void Awake()
    {
        points = GetComponentsInChildren<CameraPoint>();
    }
}
