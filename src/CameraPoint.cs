/*
 * Marks a camera pose with a type and caches its Transform on Awake.
 */
using UnityEngine;

public class CameraPoint : MonoBehaviour
{
    public CameraPointType type;
    [HideInInspector]
    public Transform transform;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }
}
