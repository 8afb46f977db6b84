/*
 * A zone that counts toward a concrete-filling task. Once CheckCollider calls add up to more than
 * 0.2 seconds, it swaps its model for its own mesh, turns off its collider and takes one from the
 * current task's minAmount.
 */
using UnityEngine;

namespace Farming
{
    public class AsphaltZoneToPump : MonoBehaviour
    {
        public GameObject zoneModel;
        private float timer;

        public void CheckCollider()
        {
            // Time only adds up across calls, so the caller must keep calling this every frame,
            // about 13 frames at 60 frames per second.
            timer += Time.deltaTime;
            if (timer > 0.2f)
            {
                zoneModel.SetActive(false);
                GetComponent<MeshRenderer>().enabled = true;
                GetComponent<Collider>().enabled = false;
                Task task = MainController.instance.GetController<MissionController>().currentMission.currentTask;
                if (task is TaskFillConcrete)
                {
                    TaskFillConcrete taskFillConcrete = task as TaskFillConcrete;
                    // Progress is called only when the count lands exactly on zero.
                    taskFillConcrete.minAmount--;
                    if (taskFillConcrete.minAmount == 0)
                    {
                        taskFillConcrete.Progress();
                    }
                }
            }
        }

    }
}
