/*
 * A node in the traffic graph. It holds the successors a car may drive to next and the stop
 * settings a car applies when it reaches this point.
 */
using UnityEngine;

public class TraffickWaypoint : MonoBehaviour
{
    public TraffickWaypoint[] possibleWaypoints;
    public Transform transform;

    [Header("Settings")]
    public bool isNeedStop;
    public float stopTime;
    public bool isNeedDrawLine = true;


    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    public TraffickWaypoint GetNextWaypoint()
    {
        // Picks a successor at random with equal odds; with an empty array, index 0 throws.
        int randomIndex = Random.Range(0, possibleWaypoints.Length);
        return possibleWaypoints[randomIndex];
    }
}
