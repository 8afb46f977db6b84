/*
 * Progresses a TaskReach task when a collider with the given tag enters, then deactivates itself
 * so it fires only once.
 */
using UnityEngine;

namespace Farming
{
    public class FinishZone : MonoBehaviour
    {
        public string tag;

        void OnTriggerEnter(Collider other)
        {

            Task task = MainController.instance.GetController<MissionController>().currentMission.currentTask;

            if (other.CompareTag(tag) && task is TaskReach)
            {
                task.Progress();
                gameObject.SetActive(false);
            }
        }
    }
}
