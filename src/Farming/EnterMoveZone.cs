/*
 * Counts rocks moved into this zone for a TaskMoveInside task. Each listed rock carrying tagBiba
 * is removed from the task's list and decrements minAmount, and the task progresses when minAmount
 * reaches zero.
 */
using UnityEngine;

namespace Farming
{
    public class EnterMoveZone : MonoBehaviour
    {
        public string tagBiba;
        public void OnTriggerEnter(Collider collider)
        {
            Task currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            Debug.Log(1);
            if (currentTask is TaskMoveInside)
            {
                TaskMoveInside task = currentTask as TaskMoveInside;

                Debug.Log(2);

                if (task.rocks.Contains(collider.transform) && collider.CompareTag(tagBiba))
                {
                    Debug.Log(3);
                    // Removing the rock means that re-entering the zone cannot count it a second
                    // time.
                    task.rocks.Remove(collider.transform);
                    task.minAmount--;
                    // Only the entry that brings minAmount exactly to zero calls Progress.
                    if (task.minAmount == 0)
                    {
                        Debug.Log(4);
                        currentTask.Progress();
                    }
                }
            }
        }
    }
}
