/*
 * Rocks a transform around its local z axis at a rate scaled by the magnitude of speedFromPlayer,
 * reversing once the angle passes maxDeltaXAngle either way.
 */
using UnityEngine;

public class CameraSwayer : MonoBehaviour
{
    public Transform cameraSwayerTransform;
    public float speedFromPlayer;

    public float speedModif=2f;
    public float maxDeltaXAngle=10f;

    private Vector3 tempLocalEuler;

    private bool isUp=true;

    void Start()
    {
        tempLocalEuler = cameraSwayerTransform.localEulerAngles;
    }

    public void Update () {
        if (speedFromPlayer < 0)
            speedFromPlayer = -speedFromPlayer;

        Sway(speedFromPlayer);
    }

    private void Sway(float speed)
    {
        // With speedModif 2, speed 5 and 60 fps, the angle moves about 0.17 degrees a frame and
        // can overshoot the limit by one step before it reverses.
        tempLocalEuler.z += (isUp ? speedModif : -speedModif) *speed*Time.deltaTime;

        if (tempLocalEuler.z > maxDeltaXAngle)
        {
            isUp = false;
        }
        else if (tempLocalEuler.z < -maxDeltaXAngle)
        {
            isUp = true;
        }

        cameraSwayerTransform.localEulerAngles = tempLocalEuler;
    }
}
