/*
 * Fills a hole over time while a "Drainer"-tagged collider stays inside during a TaskFillHole
 * task. Update starts one coroutine per second, and each one decrements the hole's
 * freeSpaceInZone. At zero it progresses the task, shows the whiteHole visual and deactivates
 * itself. The timeToFill flag keeps only one waiting coroutine at a time, and the effects object
 * is taken lazily from the entering collider's "Liquid" child.
 */
using System.Collections;
using UnityEngine;

namespace Farming
{
    public class FillHoleZone : MonoBehaviour
    {
        public string tag = "Drainer";

        public bool isFilling = false;
        public bool isDone = false;
        /// <summary>
        /// This flag is false while a coroutine is waiting, which stops Update from starting
        /// another one every frame.
        /// </summary>
        private bool timeToFill = true;
        private GameObject effects;

        private void Update()
        {
            if (timeToFill && !isDone && isFilling)
            {
                StartCoroutine(cr_fillingHole());
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(tag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskFillHole)
            {
                if (effects == null)
                {
                    // The effects object is looked up once, from the first matching collider, and
                    // reused for every later entry.
                    effects = other.transform.Find("Liquid").gameObject;
                }
                isFilling = true;
                // After filling is done, re-entering keeps the liquid effect hidden.
                if (!isDone)
                {
                    effects.SetActive(true);
                }
            }
        }
 
        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(tag) && MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskFillHole)
            {
                isFilling = false;
                effects.SetActive(false);
            }
        }

        private IEnumerator cr_fillingHole()
        {
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskFillHole)
            {
                TaskFillHole currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskFillHole;
                // The flag is cleared before the wait so the next frame's Update does not start a
                // second coroutine.
                timeToFill = false;
                yield return new WaitForSeconds(1.0f);
                timeToFill = true;
                // A wait that has already begun still decrements freeSpaceInZone even if the
                // drainer left during it. For example, a value of 3 needs three such seconds.
                currentTask.hole.freeSpaceInZone--;
                if (currentTask.hole.freeSpaceInZone <= 0)
                {
                    MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                    effects.SetActive(false);
                    isDone = true;
                    currentTask.hole.holeIndicator.gameObject.SetActive(false);
                    currentTask.hole.blackHole.gameObject.SetActive(false);
                    currentTask.hole.whiteHole.gameObject.SetActive(true);
                    // Deactivating the object stops Update, so no further coroutines start.
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
