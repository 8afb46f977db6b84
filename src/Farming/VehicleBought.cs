/*
 * Counts purchases reported through VehicleDataController.vehicleBought that match either list: a
 * Vehicle whose carType is in carType, or an Item whose itemType is in itemType. Each match adds
 * one to progress until the achievement is completed. Reaching requireActionCount sets Completed,
 * flags the reward and raises AchievementCompleted. Listen subscribes only unfinished
 * achievements.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    [CreateAssetMenu(fileName = "VehicleBought", menuName = "Data/Achievements/Vehicle Bought", order = 0)]
    public class VehicleBought : Achievement
    {
        public List<CarType> carType;
        public List<ItemType> itemType;
        private void AddValue(PlayerObject playerObject)
        {
            bool shouldAdd = false;
            // Either branch is enough. An empty list turns its branch off, so if both lists are
            // empty nothing ever counts.
            if ((playerObject is Vehicle && carType.Contains((playerObject as Vehicle).carType))
                || (playerObject is Item && itemType.Contains((playerObject as Item).itemType))) {
                shouldAdd = true;
            }

            if (!info.Completed&&shouldAdd)
            {
                info.Value++;
                if (info.Value >= requireActionCount)
                {
                    info.Completed = true;
                    info.GiveRewardToPlayer = true;
                    AchievementCompleted(this);
                }
            }
        }

        public override void Listen()
        {
            if (MainController.instance != null && MainController.instance.GetController<VehicleDataController>() != null&&!info.Completed)
            {
                MainController.instance.GetController<VehicleDataController>().vehicleBought += AddValue;
            }
        }

        public override void Unlisten()
        {
            if (MainController.instance != null && MainController.instance.GetController<VehicleDataController>() != null)
            {
                MainController.instance.GetController<VehicleDataController>().vehicleBought -= AddValue;
            }
        }
    }
}
