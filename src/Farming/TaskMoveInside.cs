/*
 * Starts a moving step by showing the target zone and every rock. A minAmount of 0 means all
 * rocks, so five rocks give 5.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class TaskMoveInside : Task
    {
        public EnterMoveZone correctZone;
        public List<Transform> rocks;
        public int minAmount;
        public override void Init()
        {
            repeatAmount = 1;
            correctZone.gameObject.SetActive(true);
            foreach(var rock in rocks)
            {
                rock.gameObject.SetActive(true);
            }
            if(minAmount == 0)
            {
                minAmount = rocks.Count;
            }
        }
    }
}
