/*
 * During a TaskPlace task, a collider with the given tag entering this zone places the task's
 * container here. The container is unparented from the hook, snapped to the zone's position and
 * rotation, and then the task progresses and this zone deactivates.
 */
using UnityEngine;

namespace Farming
{
    [RequireComponent(typeof(Collider))]
    public class PlaceZone : MonoBehaviour
    {
        public string tag;

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(tag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskPlace)
            {
                TaskPlace curTask = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskPlace;
                // Unparenting first means the hook no longer carries the container after it is
                // snapped into place.
                curTask.container.transform.parent = null;
                curTask.container.transform.position = transform.position;
                curTask.container.transform.rotation = transform.rotation;
                MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                gameObject.SetActive(false);
            }
        }
    }
}
