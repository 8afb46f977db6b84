/*
 * Counts each allVehiclesBought event from the VehicleDataController into this achievement's
 * progress. Once the count reaches requireActionCount, it marks the achievement completed, flags
 * the reward as pending and raises AchievementCompleted. Listen subscribes only while the
 * achievement is unfinished.
 */
using UnityEngine;

namespace Farming
{
    [CreateAssetMenu(fileName = "AllVehiclesBought", menuName = "Data/Achievements/All Vehicles Bought", order = 0)]
    public class AllVehiclesBought : Achievement {
        private void AddValue() {
            if (!info.Completed) {
                info.Value++;
                // If Value starts at 0 and requireActionCount is 1, the first event completes the
                // achievement, and the Completed guard then stops any further counting.
                if (info.Value >= requireActionCount) {
                    info.Completed = true;
                    info.GiveRewardToPlayer = true;
                    AchievementCompleted(this);
                }
            }
        }

        public override void Listen() {
            if (MainController.instance != null && MainController.instance.GetController<VehicleDataController>() != null&&!info.Completed) {
                MainController.instance.GetController<VehicleDataController>().allVehiclesBought += AddValue;
            }
        }
        public override void Unlisten() {
            // There is no Completed check here, because removing a handler that was never added
            // does nothing to a C# event.
            if (MainController.instance != null && MainController.instance.GetController<VehicleDataController>() != null) {
                MainController.instance.GetController<VehicleDataController>().allVehiclesBought -= AddValue;
            }
        }
    }
}
