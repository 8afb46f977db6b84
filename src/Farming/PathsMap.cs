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

            foreach (var p in keyPoints)
            {
                int haveCount = 0;

                count++;

                foreach (var pp in paths)
                {
                    if (pp.startKeyPoint.Equals(p) || pp.finishKeyPoint.Equals(p))
                    {
                        haveCount++;
                        break;
                    }
                }

                if (haveCount == 0)
                {
                    Debug.LogError(count + ") " + p.gameObject.name + " not have path!!!");
                }
                else
                {
                    Debug.Log(count + ") " + p.gameObject.name + " is correct!!!");
                }
            }

            Debug.Log("=====================================");
        }
    }
}
