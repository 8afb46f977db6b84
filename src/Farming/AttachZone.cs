/*
 * Reacts when a collider with HookTag enters during a TaskPlace task. If this is the task
 * container's own attach zone, it hides itself, shows the task's place zone and parents the
 * container to the hook.
 */
using UnityEngine;

namespace Farming
{
    public class AttachZone : MonoBehaviour
    {
        public string HookTag;

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(HookTag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskPlace)
            {
                TaskPlace curTask = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskPlace;
                // Only the attach zone belonging to the current task's container responds, so
                // attach zones on other containers ignore the hook.
                if(curTask.container.attach == this)
                {
                    curTask.container.attach.gameObject.SetActive(false);
                    curTask.zone.gameObject.SetActive(true);
                    curTask.SetHookAsParent(other.transform);
                }
            }
        }
    }
}
