/*
 * Counts the waypoints under this object when run from the context menu, and shows the count as a
 * read-only field.
 */
using UnityEngine;

public class TrafficWaypointCounter : MonoBehaviour
{
    [SerializeField]
    [ReadOnlyAttribute]
    private int countOfWaypointsInChildren;

    [ContextMenu("Calculate Count")]
    private void CalculateCount()
    {
        countOfWaypointsInChildren = GetComponentsInChildren<TraffickWaypoint>().Length;
    }

}
