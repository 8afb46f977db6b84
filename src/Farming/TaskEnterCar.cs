/*
 * Advances the mission when the player enters a vehicle of the chosen type, hearing the enter
 * event only while this component is enabled.
 */
using System;
using UnityEngine;
namespace Farming
{
    public class TaskEnterCar : Task
    {
        public CarType carToCompliteQuest;

        private void OnEnable()
        {
            VehicleEvents.EnterCar += QuestDone;
        }

        private void OnDisable()
        {
            VehicleEvents.EnterCar -= QuestDone;

        }
        public void QuestDone(Vehicle vehicle)
        {
            // Progress needs three things: a running mission, a matching vehicle type and this
            // task being the current one, so entering a vehicle earlier or later does nothing.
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
