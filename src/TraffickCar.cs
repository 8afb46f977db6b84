/*
 * Moves a traffic car along a chain of waypoints. When enabled, it waits for the end of the frame,
 * finds the nearest waypoint with ever-wider sphere searches, targets that waypoint's first
 * successor and sets canMove. After that, the traffic controller calls Following every frame while
 * canMove is true, and outside code pauses or resumes the car through StopMove and StartMove. A
 * waypoint flagged to stop holds the car for its stopTime once the car reaches it.
 */
using Farming;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TraffickCar : MonoBehaviour
{
    public TraffickWaypoint curWaypoint;
    private Transform transform;
    public LayerMask waypointsLayer;
    [HideInInspector]
    public bool canMove;
    public float speed = 5f;
    private float rotationSpeed = 35f;
    private float closestDistance = 2f;
    /// <summary>
    /// Set by a stop waypoint and cleared by the delayed DeactivateStop. It is separate from
    /// canMove, so either one can hold the car still.
    /// </summary>
    private bool isNeedStop_fromWaypoint;


    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    private void OnEnable()
    {
        StartCoroutine(GetClosestWaypoint());
    }

    private IEnumerator GetClosestWaypoint()
    {
        yield return new WaitForEndOfFrame();

        // The search radius grows by this step on each try, 5, then 10, then 15, until at least
        // one waypoint collider is found.
        float stepRadius = 5;

        Collider[] colliders = new Collider[0];
        int counter = 0;
        while (colliders.Length == 0)
        {
            counter++;
            colliders = Physics.OverlapSphere(transform.position, counter * stepRadius, waypointsLayer.value);
        }

        // Squared distances give the same order as real distances without square roots.
        float closestSqrDistance = (transform.position - colliders[0].transform.position).sqrMagnitude;
        int closestIndex = 0;
        for (int i = 1; i < colliders.Length; i++)
        {
            float sqrDistance = (transform.position - colliders[i].transform.position).sqrMagnitude;

            if (sqrDistance < closestSqrDistance)
            {
                closestSqrDistance = sqrDistance;
                closestIndex = i;
            }
        }


        SetCurWaypoint(colliders[closestIndex].GetComponent<TraffickWaypoint>().possibleWaypoints[0]);
        StartMove();
    }


    public void StartMove()
    {
        canMove = true;
    }

    public void StopMove()
    {
        canMove = false;
    }


    private void SetCurWaypoint(TraffickWaypoint waypoint)
    {
        if (curWaypoint != null)
        {
            // The waypoint just reached applies its stop settings before the target changes, so
            // the car pauses at that point.
            ApplyCurWaypointSettings(curWaypoint);
        }

        curWaypoint = waypoint;
    }

    public void Following()
    {
        if (!isNeedStop_fromWaypoint)
        {
            transform.position = Vector3.MoveTowards(transform.position, curWaypoint.transform.position, Time.deltaTime * speed);
            // With rotationSpeed 35 at 60 frames per second, the Lerp factor is about 0.58, so the
            // car turns more than halfway toward its target each frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(curWaypoint.transform.position - transform.position, Vector3.up), Time.deltaTime * rotationSpeed);

            // A waypoint counts as reached within 2 units, and the next target is picked at random
            // from its successors.
            if ((transform.position - curWaypoint.transform.position).magnitude <= closestDistance)
            {
                SetCurWaypoint(curWaypoint.GetNextWaypoint());
            }
        }
    }

    private void ApplyCurWaypointSettings(TraffickWaypoint waypoint)
    {
        if (waypoint.isNeedStop)
        {
            isNeedStop_fromWaypoint = true;
            // Invoke finds the method by its name string, so the string must change if
            // DeactivateStop is renamed.
            Invoke("DeactivateStop", waypoint.stopTime);
        }
    }

    private void DeactivateStop()
    {
        isNeedStop_fromWaypoint = false;
    }
}
