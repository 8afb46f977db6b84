/*
 * Advances the mission when a gas tank reports being refilled, but only while this task is the
 * current one. The static restore event is subscribed only while this component is enabled.
 */
using UnityEngine;

namespace Farming
{
    public class TaskRefillGas : Task
    {
        void OnEnable()
        {
            GasTank.OnGasTankRestore += QuestDone;
        }
        private void OnDisable()
        {
            GasTank.OnGasTankRestore -= QuestDone;
        }

        private void QuestDone()
        {
            if (MainController.instance.GetController<MissionController>().currentMission && MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this))
            {
                Progress();
            }
        }

        public override void Init()
        {
            base.Init();
            repeatAmount = 1;
        }
    }
}
