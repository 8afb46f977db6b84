/*
 * Welds over time while a "Welder"-tagged collider stays inside during a TaskWelding task. Update
 * starts one coroutine per second, and each one decrements needTimeToWeld. When it reaches zero,
 * the task progresses, the effects are hidden, the zone is marked done and it deactivates. The
 * effects object can be assigned in the inspector; otherwise it is found under the entering
 * collider's "Liquid" child.
 */
using System.Collections;
using UnityEngine;

namespace Farming
{
    public class WeldingZone : MonoBehaviour
    {
        public string ObjectTag = "Welder";

        public bool isWelding = false;
        public bool isDone = false;
        public GameObject effects;
        /// <summary>
        /// The number of seconds of welding needed. For example, 4 needs four ticks. With 0, the
        /// first completed tick finishes the zone.
        /// </summary>
        public float needTimeToWeld = 0;

        /// <summary>
        /// False while a tick is waiting, which stops Update from starting overlapping coroutines.
        /// </summary>
        private bool timeToWeld = true;

        private void Update()
        {
            if (timeToWeld && !isDone && isWelding)
            {
                StartCoroutine(cr_weldingRails());
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(ObjectTag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskWelding)
            {
                // The lookup runs only when no effects object was assigned, and the result is
                // reused afterwards.
                if (effects == null)
                {
                    effects = other.transform.Find("Liquid").gameObject;
                }
                isWelding = true;
                if (!isDone)
                { 
                    effects.SetActive(true);
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(ObjectTag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskWelding)
            {
                isWelding = false;
                effects.SetActive(false);
            }
        }

        private IEnumerator cr_weldingRails()
        {
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskWelding)
            {
                TaskWelding currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskWelding;
                // Cleared before the wait so Update cannot start a second tick during it.
                timeToWeld = false;
                yield return new WaitForSeconds(1.0f);
                timeToWeld = true;
                needTimeToWeld--;
                if (needTimeToWeld <= 0)
                {
                    MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                    effects.SetActive(false);
                    isDone = true;
                    // Deactivating the object stops Update, so no further ticks start.
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
