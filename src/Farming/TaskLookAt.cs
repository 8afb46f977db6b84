/*
 * Plays a scripted camera sequence: the orbit camera is switched off, and the car camera follows
 * each configured target in turn. For each target, its explosions are enabled after
 * timeBeforeExplosion seconds. After timeAfterExplosion more seconds the next target is shown, and
 * after the last one the task progresses if it is still current. The two coroutines hand control
 * to each other, and currentCamera is the shared position in the sequence.
 */
using System.Collections;
using UnityEngine;

namespace Farming
{
    public class TaskLookAt : Task
    {
        [Header("TaskLookAt Settings")]
        public CameraSetup[] pointsToLook;

        int currentCamera;

        Camera MainCamera;
        RCCCarCamera rccCarCamera;
        public override void Init()
        {
            repeatAmount = 1;
            MultiMission quest = GetComponent<MultiMission>();
            MainCamera = Camera.main;
            MainCamera.GetComponent<RCCCameraOrbit>().enabled = false;
            rccCarCamera = MainCamera.GetComponent<RCCCarCamera>();
            // Without an RCCCarCamera no target is shown and the sequence never starts, so the
            // task cannot progress from here.
            if (rccCarCamera == null)
            {
                Debug.LogError("RCCCarCamera not set!!!");
                return;
            }
            rccCarCamera.enabled = true;

            SetupCamera();
        }

        void SetupCamera()
        {
            Debug.Log("Explosion " + currentCamera);
            // A missing target stops the chain at this point, and later targets are never reached.
            if (pointsToLook[currentCamera].target == null)
            {
                Debug.LogError("Camera target not set!!!");
                return;
            }
            rccCarCamera.playerCar = pointsToLook[currentCamera].target;
            rccCarCamera.heightOffset = pointsToLook[currentCamera].hightOffset;
            rccCarCamera.height = pointsToLook[currentCamera].height;
            StartCoroutine(cr_timeBeforeExplosion(pointsToLook[currentCamera].timeBeforeExplosion, pointsToLook[currentCamera]));
        }

        IEnumerator cr_timeBeforeExplosion(float delay, CameraSetup camSetup)
        {
            yield return new WaitForSeconds(delay);
            if (camSetup.explosions.Length > 0)
            {
                foreach (GameObject explosion in camSetup.explosions)
                {
                    explosion.SetActive(true);
                }
            }
            StartCoroutine(cr_timeAfterExplosion(camSetup.timeAfterExplosion, camSetup));
        }

        IEnumerator cr_timeAfterExplosion(float delay, CameraSetup camSetup)
        {
            yield return new WaitForSeconds(delay);
            // With the default timings each target takes 3 + 8 = 11 seconds, so two targets finish
            // after about 22 seconds.
            currentCamera++;
            if (currentCamera < pointsToLook.Length)
            {
                SetupCamera();
            }
            else
            {
                Task currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
                if (currentTask.Equals(this)) currentTask.Progress();
            }

        }

        /// <summary>
        /// One stop of the sequence: the target the car camera follows, its height settings, the
        /// explosion objects to enable and both delays in seconds.
        /// </summary>
        [System.Serializable]
        public class CameraSetup
        {
            public Transform target;
            public GameObject[] explosions;
            public float timeBeforeExplosion = 3.0f;
            public float timeAfterExplosion = 8.0f;
            public float hightOffset = 2.0f;
            public float height = 40;
        }
    }
}
