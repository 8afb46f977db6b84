/*
 * A waypoint with a name, used as a route's start or finish.
 */
using Farming;
using UnityEngine;

public class KeyWayPoint : WayPoint
{
    public string name;
}
