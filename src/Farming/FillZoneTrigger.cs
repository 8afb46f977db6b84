/*
 * During a TaskFill task, a scoop whose collider enters this trigger is marked as being over the
 * truck and is given the task's container. On exit the flag is cleared.
 */
using UnityEngine;

namespace Farming
{
    public class FillZoneTrigger : MonoBehaviour
    {
        private MissionController missionController;
        private PlayerController playerController;

        private void Awake()
        {
            // Both controllers are cached once. This requires MainController.instance to exist
            // when Awake runs.
            missionController = MainController.instance.GetController<MissionController>();
            playerController = MainController.instance.GetController<PlayerController>();
        }

        void OnTriggerEnter(Collider other)
        {
            if (missionController.currentMission.currentTask is TaskFill)
            {
                TaskFill taskFill = missionController.currentMission.currentTask as TaskFill;
                // The lookup goes through GetComponentInParent, so any child collider of the
                // scoop's hierarchy counts.
                ScoopController scoop = other.GetComponentInParent<ScoopController>();
                if (scoop != null)
                {
                    scoop.scoopOverTruck = true;
                    scoop.fillContainer = taskFill.container;
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (missionController.currentMission.currentTask is TaskFill)
            {
                TaskFill taskFill = missionController.currentMission.currentTask as TaskFill;
                ScoopController scoop = other.GetComponentInParent<ScoopController>();
                if (scoop != null)
                {
                    // Only the flag is reset. The fillContainer assigned on entry is left in
                    // place.
                    scoop.scoopOverTruck = false;
                }
            }
        }
    }
}
