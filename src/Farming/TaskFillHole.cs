/*
 * Starts a hole-filling step: the hole's indicator, both hole visuals and its fill zone are
 * switched on, and the navigation arrow is pointed at the hole.
 */
using UnityEngine;

namespace Farming
{
    public class TaskFillHole : Task
    {
        public Hole hole;
        public override void Init()
        {
            repeatAmount = 1;
            hole.holeIndicator.gameObject.SetActive(true);
            hole.blackHole.gameObject.SetActive(true);
            hole.whiteHole.gameObject.SetActive(true);
            hole.fillZone.gameObject.SetActive(true);
            NavigationArrow.Instance.targetPos = hole.transform;
            NavigationArrow.Instance.gameObject.SetActive(true);
        }
    }
}
