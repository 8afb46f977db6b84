/*
 * Records the relative speed of each collision in collisionForce and logs a message when that
 * speed exceeds crashForce.
 */
using UnityEngine;

public class CargoCrash : MonoBehaviour
{

    [SerializeField]
    private float crashForce;
    public float collisionForce;

    void OnCollisionEnter(Collision collision)
    {
        collisionForce = collision.relativeVelocity.magnitude;
        if (collision.relativeVelocity.magnitude > crashForce)
        {
            Debug.Log("crash&lose");
        }

    }
}
