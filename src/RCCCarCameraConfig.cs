/*
 * Copies this car's camera distance and height settings onto the first RCCCarCamera found in the
 * scene when enabled. It does nothing if there is no such camera or it has no Camera component; an
 * RCCCameraOrbit on the same object gets the same values.
 */
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour
{
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightOffset = 3.0f;

    private void OnEnable()
    {
        RCCCarCamera carCamera = FindObjectOfType<RCCCarCamera>();

        if (!carCamera)
            return;

        Camera cam = carCamera.GetComponent<Camera>();

        if (!cam)
            return;

        if (cam.GetComponent<RCCCarCamera>())
        {
            cam.GetComponent<RCCCarCamera>().distance = distance;
            cam.GetComponent<RCCCarCamera>().height = height;
            cam.GetComponent<RCCCarCamera>().heightOffset = heightOffset;
        }

        if (cam.GetComponent<RCCCameraOrbit>())
        {
            cam.GetComponent<RCCCameraOrbit>().distance = distance;
            // Using `distance` as the minimum means pinching can only move the orbit camera
            // farther out than this setting.
            cam.GetComponent<RCCCameraOrbit>().minDist = distance;
            cam.GetComponent<RCCCameraOrbit>().heightKoef = heightOffset;
        }
    }
}
