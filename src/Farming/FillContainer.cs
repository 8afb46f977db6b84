/*
 * Shows a container's fill level by activating its content children in list order. Start shows the
 * first startAmount items. Each TurnOnNext call activates the first inactive item, and once all
 * items are active it closes the zone and progresses the current task.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{

    public class FillContainer : MonoBehaviour
    {
        public Scoop scoop;
        public int size;
        public int startAmount;
        public List<Transform> content;
        public Collider zone;

        public void Start()
        {
            foreach (Transform t in content)
            {
                t.gameObject.SetActive(false);
            }

            // For example, with 5 items and a startAmount of 2, items 0 and 1 are active. A
            // startAmount at or above Count leaves every item active.
            for (int i = 0; i < content.Count; i++)
            {
                if (i == startAmount)
                {
                    break;
                }
                content[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Opens the zone collider so this container can take part in the mission.
        /// </summary>
        public void Init()
        {
            Debug.Log("Инициализация контейнера " + this.name + " для миссии");
            zone.gameObject.SetActive(true);
        }

        public void TurnOnNext()
        {
            // Once the container is full, further calls do nothing, so Progress fires only on the
            // call that fills it.
            if (!isFilled())
            {
                foreach (Transform t in content)
                {
                    if (!t.gameObject.activeSelf)
                    {
                        t.gameObject.SetActive(true);
                        break;
                    }
                }

                if (isFilled())
                {
                    zone.gameObject.SetActive(false);
                    MainController.instance.GetController<MissionController>().currentMission.currentTask.Progress();
                }
            }
        }

        /// <summary>
        /// Returns true when every content item is active. An empty list therefore counts as
        /// filled.
        /// </summary>
        bool isFilled()
        {
            foreach (Transform t in content)
            {
                if (!t.gameObject.activeSelf)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
