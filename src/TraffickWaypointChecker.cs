/*
 * Editor context-menu tools for the waypoints under this object. One collects into badPoints every
 * waypoint that has no successors or a null successor, and the other logs how many waypoints there
 * are.
 */
using System.Collections.Generic;
using UnityEngine;

public class TraffickWaypointChecker : MonoBehaviour
{
    public List<TraffickWaypoint> badPoints;

    [ContextMenu("GetBadPoints")]
    private void GetBadPoints()
    {
        badPoints = new List<TraffickWaypoint>();

        TraffickWaypoint[] waypoints = GetComponentsInChildren<TraffickWaypoint>();
        for (int i = 0; i < waypoints.Length; i++)
        {
            // A waypoint is listed only once even if it has several null entries, because the
            // inner loop stops at the first one.
            if (waypoints[i].possibleWaypoints == null || waypoints[i].possibleWaypoints.Length == 0)
            {
                badPoints.Add(waypoints[i]);
            }
            else
            {
                for (int j = 0; j < waypoints[i].possibleWaypoints.Length; j++)
                {
                    if (waypoints[i].possibleWaypoints[j] == null)
                    {
                        badPoints.Add(waypoints[i]);
                        break;
                    }
                }
            }
        }
    }

    [ContextMenu("GetWaypointsCount")]
    private void GetWaypointsCount()
    {
        Debug.Log(GetComponentsInChildren<TraffickWaypoint>().Length + " waypoints");
    }
}
