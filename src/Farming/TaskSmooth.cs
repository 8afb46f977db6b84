/*
 * Shows every ground piece to smooth and sets repeatAmount to their count, so three pieces give 3.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{

    public class TaskSmooth : Task
    {
        public List<GroundSmooth> groundToSmooth;
        public override void Init()
        {
            repeatAmount = groundToSmooth.Count;
            foreach (var item in groundToSmooth)
            {
                item.gameObject.SetActive(true);
            }
        }
    }
}
