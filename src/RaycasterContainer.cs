/*
 * Draws editor gizmos for an ordered list of waypoint transforms: a small translucent cyan sphere
 * and a 20-unit wire sphere at each point, with green links between neighbours.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaycasterContainer : MonoBehaviour
{
	public List<Transform> waypoints = new List<Transform>();
	
	void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (!waypoints[i]) continue;
            Gizmos.color = new Color(0, 1, 1, 0.3f);
            Gizmos.DrawSphere(waypoints[i].transform.position, 2);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 20);
            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i+1] && waypoints.Count > 0)
            {
                Gizmos.color = Color.green;

                if (i < waypoints.Count - 1)
                {
                	Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                }
                // While i is below Count−2, this also draws the closing link from the last
                // waypoint to the first, so the route shows as a loop.
                if (i < waypoints.Count - 2)
                {
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position); 
                }
            }
        }
    }
}
