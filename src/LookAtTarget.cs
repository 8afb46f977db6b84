/*
 * Each frame, swings this transform about its local X axis toward pointing straight down, at a
 * rate proportional to the remaining angle. For example, 40 degrees off over a 0.02 s frame turns
 * 0.8 degree, and turning stops within 1 degree.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    private Vector3 initialRotation;
    private Transform transformThis;

    private void Start()
    {
        transformThis = transform;
        initialRotation = transformThis.localRotation.eulerAngles;
    }
    private void Update()
    {
        float angle = Vector3.Angle(transformThis.forward, Vector3.down);
        angle = Vector3.Dot(transformThis.up, Vector3.down) < 0 ? angle : -angle;
        if (Mathf.Abs(angle) > 1f)
        {
            transformThis.Rotate(angle*Time.deltaTime, 0, 0);
        }
    }
}
