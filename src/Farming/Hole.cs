/*
 * Data holder linking a hole's visuals and its drill and fill zones, which those zones read.
 */
using UnityEngine;

namespace Farming
{
    public class Hole : MonoBehaviour
    {
        public Transform blackHole;
        public Transform whiteHole;
        public Transform holeIndicator;
        public FillHoleZone fillZone;
        public DrillZoneEnter drillZone;
        /// <summary>
        /// The number of one-second fill ticks left, decremented by FillHoleZone.
        /// </summary>
        public float freeSpaceInZone;
    }
}
