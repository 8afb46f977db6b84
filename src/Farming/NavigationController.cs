/*
 * Builds routes over a graph of key waypoints joined by Path objects, where each Path lists the
 * intermediate waypoints between its two ends. GetShortPathFormAToB walks the key points greedily
 * and recursively. At each step it takes the untried neighbour closest in a straight line to the
 * target and backs up from dead ends, caching that distance in each WayPoint's weight.
 * GetLongPathFromAToB expands the key-point route into every intermediate waypoint and renumbers
 * their ids in order. The context-menu methods let the editor test and show routes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class NavigationController : Controller
    {
        public List<WayPoint> currentPath;
        public PathsMap paths;

        [Header("DebugOnly")]
        public WayPoint a;
        public WayPoint b;
        public List<WayPoint> shortPath;
        public List<WayPoint> longPath;

        [ContextMenu("Find Path")]
        void FindPath()
        {
            // Computes both routes between the inspector fields a and b, then leaves only the long
            // route's waypoints active in the scene.
            if (a != null && b != null)
            {
                List<WayPoint> correctPath = new List<WayPoint>();
                List<WayPoint> ignorePath = new List<WayPoint>();

                shortPath = GetShortPathFormAToB(a, b, ignorePath, correctPath);
                longPath = GetLongPathFromAToB(a, b);

                // Every waypoint is hidden first, so only points on the long route remain visible
                // afterwards.
                TurnOffAllWaypoints();

                foreach (var p in longPath)
                {
                    p.gameObject.SetActive(true);
                }
            }
        }

        [ContextMenu("ActivateAll")]
        public void ActivateAll()
        {
            foreach (var p in paths.paths)
            {
                p.startKeyPoint.gameObject.SetActive(true);
                p.finishKeyPoint.gameObject.SetActive(true);

                foreach (var wp in p.waypoints)
                {
                    wp.gameObject.SetActive(true);
                }
            }
        }

        public void TurnOffAllWaypoints()
        {
            // FindObjectsOfType returns only active objects, so points that are already hidden are
            // left alone; this also means ResetWeight skips inactive points.
            var points = GameObject.FindObjectsOfType<WayPoint>();

            foreach (var p in points)
            {
                p.gameObject.SetActive(false);
            }
        }

        public List<WayPoint> GetLongPathFromAToB(WayPoint a, WayPoint b)
        {
            // Reorders each path's waypoints to run from startKeyPoint, which FindPathWithPoints
            // relies on when it reverses a list for the opposite direction.
            ResetCheckPointsArrays();

            List<WayPoint> path = new List<WayPoint>();
            List<WayPoint> correctPath = new List<WayPoint>();
            List<WayPoint> ignorePath = new List<WayPoint>();

            var keyPointPath = GetShortPathFormAToB(a, b, ignorePath, correctPath); // search short path whith WayPoints

            // For a route A, K, B the result is A, the A-K waypoints, K, the K-B waypoints, B. The
            // last key point is added only on the final iteration, so a route of one point yields
            // an empty list.
            for (int i = 0; i < keyPointPath.Count - 1; i++)
            {
                var segmentWaypoints = FindPathWithPoints(keyPointPath[i], keyPointPath[i + 1]);

                path.Add(keyPointPath[i]);

                if (segmentWaypoints.Count > 0)
                {
                    path.AddRange(segmentWaypoints);
                }

                if (i == keyPointPath.Count - 2)
                {
                    path.Add(keyPointPath[keyPointPath.Count - 1]);
                }
            }
            
            // Ids are reassigned in route order, and WayPoint reports its id to the reach task
            // when the player enters it.
            for(int i = 0; i < path.Count; i++)
            {
                path[i].id = i;
            }

            return path;
        }

        public List<WayPoint> GetShortPathFormAToB(WayPoint a, WayPoint b, List<WayPoint> ignoredPoints, List<WayPoint> correctPathPoints)
        {
            // The first call seeds the route with A. Recursive calls pass the same lists, so
            // correctPathPoints holds the route so far and ignoredPoints holds the dead ends.
            if (correctPathPoints.Count == 0)
            {
                correctPathPoints.Add(a);
            }

            // Candidates are the key points sharing a Path with A, minus dead ends and points
            // already on the route, which prevents cycles.
            List<WayPoint> wayTo = FindAllAlowedPoints(FindAllPointsInPaths(a, paths.paths), ignoredPoints, correctPathPoints);

            // At a dead end, A is marked ignored, its weight is cleared and it is popped from the
            // route, and the search resumes from the previous point.
            if (wayTo.Count == 0 && correctPathPoints.Count != 0)
            {
                ignoredPoints.Add(a);
                a.weight = 0;

                correctPathPoints.Remove(a);

                // Popping the start point empties the route, meaning nothing is left to try, so
                // the empty list is returned.
                if (correctPathPoints.Count == 0)
                {
                    Debug.LogError("Путо от точки A До точки B построить невозможно!!!");
                    return correctPathPoints;
                }

                GetShortPathFormAToB(correctPathPoints[correctPathPoints.Count - 1], b, ignoredPoints, correctPathPoints);
            }
            else if (wayTo.Count == 0 && correctPathPoints.Count == 0)
            {
                Debug.LogError("Путо от точки A До точки B построить невозможно!!!");
            }
            else
            {
                // A direct neighbour equal to B ends the search. Weights are cleared here so the
                // next search starts fresh. Because the walk is greedy, the route returned is the
                // first one found.
                if (wayTo.Contains(b))
                {
                    correctPathPoints.Add(b);
                    ResetWeight();
                    return correctPathPoints;
                }

                // Only points with zero weight get a distance, so each point keeps its first value
                // until weights are reset. Example: neighbours 30 and 10 units from B get those
                // weights, and the 10-unit one is chosen.
                FindWeight(wayTo, b);

                WayPoint lowWp = FindPointWithLowerestWeight(wayTo);

                correctPathPoints.Add(lowWp);

                // The recursive call's return value is not needed, because the route accumulates
                // in the shared list.
                GetShortPathFormAToB(correctPathPoints[correctPathPoints.Count - 1], b, ignoredPoints, correctPathPoints);
            }

            return correctPathPoints;
        }

        [ContextMenu("Reset weight")]
        public void ResetWeight()
        {
            var points = GameObject.FindObjectsOfType<WayPoint>();

            foreach (var p in points)
            {
                p.weight = 0;
            }
        }

        public WayPoint FindPointWithLowerestWeight(List<WayPoint> allWaypoints)
        {
            // The strict comparison keeps the earliest point on ties. Callers reach here only with
            // a non-empty list.
            WayPoint pointWithLowerWeight = allWaypoints[0];

            foreach (var point in allWaypoints)
            {
                if (pointWithLowerWeight.weight > point.weight)
                {
                    pointWithLowerWeight = point;
                }
            }

            return pointWithLowerWeight;
        }

        public void FindWeight(List<WayPoint> waypoints, WayPoint b)
        {
            foreach (var wp in waypoints)
            {
                if (wp.weight == 0)
                {
                    wp.weight = Vector3.Distance(b.transform.position, wp.transform.position);
                }
            }
        }

        /// <summary>
        /// Drops points found in either list and keeps the order of allPoints, so weight ties go to
        /// the Path listed first.
        /// </summary>
        public List<WayPoint> FindAllAlowedPoints(List<WayPoint> allPoints, List<WayPoint> ignoredPoints, List<WayPoint> correctPoints)
        {
            List<WayPoint> goodWayPoints = new List<WayPoint>();

            /*
             * Исключить точки которые я не должен проверять
             */
            foreach (var point in allPoints)
            {
                bool skipPoint = false;

                foreach (var ignoredPoint in ignoredPoints)
                {
                    if (point.Equals(ignoredPoint))
                    {
                        skipPoint = true;
                        break;
                    }
                }

                foreach (var correctPoint in correctPoints)
                {
                    if (point.Equals(correctPoint))
                    {
                        skipPoint = true;
                        break;
                    }
                }

                if (!skipPoint)
                {
                    goodWayPoints.Add(point);
                }
            }

            return goodWayPoints;
        }

        /// <summary>
        /// Neighbours of A are the opposite ends of every Path touching A. A point joined to A by
        /// two Paths appears twice.
        /// </summary>
        public List<WayPoint> FindAllPointsInPaths(WayPoint a, List<Path> paths)
        {
            List<WayPoint> points = new List<WayPoint>();

            foreach (var path in paths)
            {
                if (path.startKeyPoint.Equals(a))
                {
                    points.Add(path.finishKeyPoint);
                }
                else if (path.finishKeyPoint.Equals(a))
                {
                    points.Add(path.startKeyPoint);
                }
            }

            return points;
        }

        /// <summary>
        /// Lists every Path that starts or ends at wp.
        /// </summary>
        public List<Path> FindPathsWithPoint(WayPoint wp)
        {
            List<Path> path = new List<Path>();

            foreach (var p in paths.paths)
            {
                if (p.startKeyPoint.Equals(wp) || p.finishKeyPoint.Equals(wp))
                {
                    path.Add(p);
                }
            }

            return path;
        }

        /// <summary>
        /// The forward direction returns the Path's own list. The reverse direction returns a
        /// reversed copy, leaving the Path's list unchanged.
        /// </summary>
        public List<WayPoint> FindPathWithPoints(WayPoint a, WayPoint b)
        {
            foreach (var p in paths.paths)
            {
                if (a.Equals(p.startKeyPoint) && b.Equals(p.finishKeyPoint))
                {
                    return p.waypoints;
                }
                else if (b.Equals(p.startKeyPoint) && a.Equals(p.finishKeyPoint))
                {
                    var arr = new List<WayPoint>(p.waypoints);
                    arr.Reverse();

                    return arr;
                }
            }

            return null;
        }

        [ContextMenu("Reset all ceckPoints direction")]
        public void ResetCheckPointsArrays() // if we have direction a to b we should see b to a direction
        {
            foreach (var p in paths.paths)
            {
                // A list whose first waypoint is farther from the start key point than its last is
                // treated as stored backwards, reversed in place and logged by the Path's name.
                // Example: first at 40 units and last at 5 units, so it is reversed.
                if (p.waypoints.Count != 0 && Vector3.Distance(p.waypoints[0].transform.position, p.startKeyPoint.transform.position) > Vector3.Distance(p.waypoints[p.waypoints.Count - 1].transform.position, p.startKeyPoint.transform.position))
                {
                    p.waypoints.Reverse();
                    Debug.Log(p.name);
                }
            }
        }
    }
}
