/*
 * Keeps the map's lists of Paths and key points. Its editor check logs, for each key point in
 * order, whether at least one Path starts or ends there. Key points without a Path are logged as
 * errors, since the navigation search reaches key points only through Paths.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class PathsMap : MonoBehaviour
    {
        public List<Path> paths;
        public List<KeyWayPoint> keyPoints;

        [ContextMenu("Find points with out path")]
        public void FindPointsWithOutPath()
        {
            Debug.Log("=====================================");
            Debug.Log("WayPoints info:");
            Debug.Log("=====================================");

            int count = 0;

            foreach (var keyPoint in keyPoints)
            {
                int haveCount = 0;

                // count is the 1-based position in keyPoints and numbers the log lines.
                count++;

                foreach (var path in paths)
                {
                    if (path.startKeyPoint.Equals(keyPoint) || path.finishKeyPoint.Equals(keyPoint))
                    {
                        haveCount++;
                        // One matching Path is enough, so haveCount is only ever 0 or 1.
                        break;
                    }
                }

                if (haveCount == 0)
                {
                    Debug.LogError(count + ") " + keyPoint.gameObject.name + " not have path!!!");
                }
                else
                {
                    Debug.Log(count + ") " + keyPoint.gameObject.name + " is correct!!!");
                }
            }

            Debug.Log("=====================================");
        }
    }
}
