/*
 * Damps sudden velocity jumps and limits the yaw spin of a rigidbody through a coroutine. The
 * coroutine starts in OnEnable and makes one pass every two physics steps.
 */
using System.Collections;
using UnityEngine;

public class KostilBody : MonoBehaviour
{

    public Rigidbody SelfRigidbody;
    public bool isTrailer;
    public Rigidbody carRigidbody;
    Vector3 currentVel;

    public Vector3 curentVelosVector3 = new Vector3();
    public Vector3 oldVelosVector3 = new Vector3();

    public float RangeLimitChange = 0.5f;
    public float downChange = 0.9f;


    public float angularChange = 0.1f;


    public bool isBot = true;

    void OnEnable()
    {
        oldVelosVector3 = SelfRigidbody.velocity;
        StartCoroutine(DampVelocity());
    }

    /// <summary>
    /// Samples velocity, waits one physics step, then compares the sample with the velocity stored
    /// at the end of the last pass. If the change exceeds RangeLimitChange, velocity becomes the
    /// old value times downChange, or times downChange squared at twice the limit or more. For
    /// example, old (10,0,0) with sample (10.7,0,0) gives (9,0,0), and sample (11.2,0,0) gives
    /// (8.1,0,0). The stored value starts at the velocity the body has when enabled.
    /// </summary>
    IEnumerator DampVelocity()
    {

        while (true)
        {

            curentVelosVector3 = SelfRigidbody.velocity;

            yield return new WaitForFixedUpdate();

            float distansDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);

            if (distansDelta > RangeLimitChange)
            {
                if(distansDelta <RangeLimitChange*2)
                SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange, oldVelosVector3.y * downChange, oldVelosVector3.z * downChange);
                else
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange * downChange, oldVelosVector3.y * downChange * downChange, oldVelosVector3.z * downChange * downChange);
            }

            oldVelosVector3 = SelfRigidbody.velocity;


            // Clamps only the y angular velocity into ±angularChange and leaves x and z untouched.
            if (SelfRigidbody.angularVelocity.y > angularChange)
            {


                    SelfRigidbody.angularVelocity = new Vector3(SelfRigidbody.angularVelocity.x, angularChange, SelfRigidbody.angularVelocity.z);
            }

            if (SelfRigidbody.angularVelocity.y < -angularChange)
            {
                    SelfRigidbody.angularVelocity = new Vector3(SelfRigidbody.angularVelocity.x, -angularChange, SelfRigidbody.angularVelocity.z);
            }

            yield return new WaitForFixedUpdate();
        }
    }

}
