/*
 * Counts down timeLeft in one-second ticks while the tagged track is inside and the unloading
 * conditions hold. These conditions are that the current task is a TaskUnloading listing this
 * zone, the car is in WORKMODE, and the static "Track" moving-part state is false. At zero it
 * progresses the task, activates the listed objects, removes itself from the task, empties the
 * container and deactivates. Init must run first so the task and car are cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class UnloadingZone : MonoBehaviour
    {
        public float timeLeft;
        public List<Transform> gameObjectsToOn;
        public string TrackTag;
        public EmptyContainer container;
        [SerializeField]
        private bool isInside = false;

        private Task currentTask;
        private Vehicle currentCar;
        private VehicleController carController;
        /// <summary>
        /// Cleared while a countdown tick is waiting, so Update starts one coroutine at a time.
        /// </summary>
        private bool cr_is_ready = true;

        /// <summary>
        /// Caches the current task and the player's current car. currentCar must be non-null here,
        /// because its VehicleController is fetched.
        /// </summary>
        public void Init()
        {
            currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            currentCar = MainController.instance.GetController<PlayerController>().currentCar;
            carController = currentCar.GetComponent<VehicleController>();
        }

        void Update()
        {
            if (cr_is_ready && isInside && currentTask != null 
                && currentTask is TaskUnloading && (currentTask as TaskUnloading).unloadingZones.Contains(this)
                && currentCar.currentDriveMode == ScreenControl.DrivingMode.WORKMODE 
                && carController != null && VehicleController.movingPartStates.ContainsKey("Track") && !VehicleController.movingPartStates["Track"])
            {
                StartCoroutine(cr_Progress());
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(TrackTag))
            {
                isInside = true;
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(TrackTag))
            {
                isInside = false;
            }
        }

        private IEnumerator cr_Progress()
        {
            cr_is_ready = false;
            yield return new WaitForSeconds(1.0f);
            // For example, a timeLeft of 5 needs five completed ticks. A tick that has already
            // begun still counts even if the track leaves during the wait.
            timeLeft--;
            if (timeLeft <= 0)
            {
                currentTask.Progress();
                if (gameObjectsToOn.Count > 0)
                {
                    foreach (Transform t in gameObjectsToOn)
                    {
                        t.gameObject.SetActive(true);
                    }
                }
                (currentTask as TaskUnloading).unloadingZones.Remove(this);
                container.Empty();
                gameObject.SetActive(false);
            }
            // The gate reopens after every tick, including the final one.
            cr_is_ready = true;
        }

    }
}
