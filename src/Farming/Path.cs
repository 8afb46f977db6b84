/*
 * Represents one edge between two key points, holding its ordered intermediate waypoints and fonts
 * for editor drawing. Clear empties the edge and destroys its waypoint children. GetPathLenght
 * sums straight segments from start through each waypoint to finish.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class Path : MonoBehaviour
    {
        public List<WayPoint> waypoints;

        public KeyWayPoint startKeyPoint;
        public KeyWayPoint finishKeyPoint;

        public Font fontNotSelected;
        public Font fontSelected;

        public bool drawGizmos = true;

        [ContextMenu("ClearData")]
        public void Clear()
        {
            waypoints = new List<WayPoint>();

            waypoints.Clear();

            startKeyPoint = null;
            finishKeyPoint = null;

            var points = GetComponentsInChildren<WayPoint>();

            foreach(var p in points)
            {
                // DestroyImmediate works outside play mode, where this context-menu action runs.
                DestroyImmediate(p.gameObject);
            }
        }

        public float GetPathLenght()
        {
            float length = 0;

            if (waypoints.Count > 0)
            {
                for (int i = 0; i < waypoints.Count; i++)
                {
                    // Example with waypoints W0 and W1: i 0 adds start to W0 and W0 to W1, and i 1
                    // adds W1 to finish, giving three segments.
                    if (i == 0)
                    {
                        length += Vector3.Distance(startKeyPoint.transform.position, waypoints[0].transform.position);
                    }

                    if (i == waypoints.Count - 1)
                    {
                        length += Vector3.Distance(waypoints[waypoints.Count - 1].transform.position, finishKeyPoint.transform.position);
                    }
                    else
                    {
                        length += Vector3.Distance(waypoints[i].transform.position, waypoints[i + 1].transform.position);
                    }
                }
            }
            else
            {
                // With no waypoints, the length is the straight distance between the two key
                // points.
                length = Vector3.Distance(startKeyPoint.transform.position, finishKeyPoint.transform.position);
            }

            return length;
        }
    }
}
