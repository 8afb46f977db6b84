/*
 * Polls every frame and calls Progress while the current task is a TaskOnWrap and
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
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskOnWrap && VehicleController.conditions[condition] == state)
            {
                Progress();
            }
        }
    }
}
