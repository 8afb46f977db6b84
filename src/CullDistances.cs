/*
 * At start, gives the camera on this object per-layer culling distances taken from distances.
 */
using UnityEngine;

public class CullDistances : MonoBehaviour
{
    public float[] distances;

    private Camera cameraComponent;

    private void Start()
    {
        cameraComponent = GetComponent<Camera>();
        cameraComponent.layerCullDistances = distances;
    }
}
