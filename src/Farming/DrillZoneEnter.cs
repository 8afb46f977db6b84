/*
 * When a collider with the configured tag enters during a TaskDrill whose hole uses this zone as
 * its drillZone, it progresses the task. It then swaps the hole's indicator for its black hole
 * visual.
 */
using UnityEngine;

namespace Farming
{
    public class DrillZoneEnter : MonoBehaviour
    {
        public string tag;

        private void OnTriggerEnter(Collider col)
        {
            Task currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            // These logs print each part of the condition below so that a failed match can be
            // traced.
            Debug.Log("Tag enter to hole: " + col.tag);
            Debug.Log("col.CompareTag(tag): " + col.CompareTag(tag));
            Debug.Log("currentTask is TaskDrill: " + (currentTask is TaskDrill));
            Debug.Log("(currentTask as TaskDrill).hole.fillZone.Equals(this): " + (currentTask is TaskDrill && (currentTask as TaskDrill).hole.drillZone.Equals(this)));
            if (col.CompareTag(tag) && currentTask is TaskDrill && (currentTask as TaskDrill).hole.drillZone.Equals(this))
            {
                // Progress runs before the visual swap. It may call the mission's Step, which
                // starts the next task.
                currentTask.Progress();
                Hole curHole = (currentTask as TaskDrill).hole;
                
                curHole.holeIndicator.gameObject.SetActive(false);
                curHole.blackHole.gameObject.SetActive(true);
            }
        }
    }
}
