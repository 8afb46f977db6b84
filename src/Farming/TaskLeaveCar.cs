/*
 * Advances the mission when the player leaves a vehicle of the chosen type. The leave event
 * handler is attached only while this component is enabled.
 */
using System;
using UnityEngine;
namespace Farming
{
    public class TaskLeaveCar : Task
    {
        public CarType carToCompliteQuest;

        void OnEnable()
        {
            VehicleEvents.LeaveCar += QuestDone;
        }

        private void OnDisable()
        {
            VehicleEvents.LeaveCar -= QuestDone;
        }
        public void QuestDone(Vehicle vehicle)
        {
            // Progress requires a running mission, a vehicle whose type equals
            // carToCompliteQuest and this task being the current one.
            if (MainController.instance.GetController<MissionController>().currentMission && vehicle.carType.Equals(carToCompliteQuest) && MainController.instance.GetController<MissionController>().currentMission.currentTask.Equals(this))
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
