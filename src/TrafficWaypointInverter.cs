/*
 * Rewires the waypoints under this object so that each one's first successor becomes the one
 * before it in hierarchy order, which reverses the chain.
 */
using UnityEngine;

public class TrafficWaypointInverter : MonoBehaviour
{
    [ContextMenu("SimpleInverter")]
    private void SimpleInverter()
    {
        TraffickWaypoint[] waypoints = GetComponentsInChildren<TraffickWaypoint>();

        for (int i = 0; i < waypoints.Length; i++)
        {
            if (waypoints[i].possibleWaypoints.Length > 0)
            {
                if (i == 0)
                {
                    // The first waypoint wraps around to the last, so the chain stays a closed
                    // loop.
                    waypoints[i].possibleWaypoints[0] = waypoints[waypoints.Length - 1];
                }
                else
                {
                    waypoints[i].possibleWaypoints[0] = waypoints[i - 1];
                }
            }
        }
    }
}
