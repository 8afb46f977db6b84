/*
 * Polls every frame and calls Progress while this task is the current one and
 * VehicleController's entry for condition equals state.
 */
using UnityEngine;

namespace Farming
{
    public class TaskOnWrap : Task
    {
        public string condition;
        public bool state;
        public override void Init()
        {
            repeatAmount = 1;
        }

        public void Update()
        {
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask == this && VehicleController.conditions[condition] == state)
            {
                Progress();
            }
        }
    }
}
