/*
 * Advances this achievement for each purchase reported by VehicleDataController.itemBought whose
 * object is an Item with a type in itemType. Vehicles and other objects are ignored. Each match
 * adds one until the achievement is completed. Reaching requireActionCount sets Completed, flags a
 * pending reward and raises AchievementCompleted.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    [CreateAssetMenuAttribute(fileName = "ItemBought", menuName = "Data/Achievements/Item Bought", order = 0)]
    public class ItemBought : Achievement
    {
        /// <summary>
        /// An item counts if its type appears anywhere in this list, so listing a type twice still
        /// adds only one per purchase.
        /// </summary>
        public List<ItemType> itemType;
        private void AddValue(PlayerObject playerObject) {
            bool shouldAdd = false;
            // The type test comes before the cast, so an object that is not an Item never reaches
            // the cast.
            if (playerObject is Item && itemType.Contains((playerObject as Item).itemType)) {
                shouldAdd = true;
            }
            if (!info.Completed &&shouldAdd)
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
            if (MainController.instance != null && MainController.instance.GetController<VehicleDataController>() != null &&!info.Completed)
            {
                MainController.instance.GetController<VehicleDataController>().itemBought += AddValue;
            }
        }

        public override void Unlisten()
        {
            if (MainController.instance != null && MainController.instance.GetController<VehicleDataController>() != null)
            {
                MainController.instance.GetController<VehicleDataController>().itemBought -= AddValue;
            }
        }
    }
}
