/*
 * Bridges a sibling Task's TaskStarted and TaskOver actions to UnityEvents set in the inspector.
 * It subscribes while enabled and unsubscribes when disabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Farming
{
    [RequireComponent(typeof(Task))]
    public class ExtTaskEvents : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent startEvents;
        [SerializeField]
        private UnityEvent finishEvents;

        public void OnEnable()
        {
            GetComponent<Task>().TaskStarted += StartTask;
            GetComponent<Task>().TaskOver += FinishTask;
        }

        /// <summary>
        /// Task.Progress invokes TaskOver and then deactivates its GameObject. That deactivation
        /// runs this method, so finishEvents fire once per completion before the handlers are
        /// removed.
        /// </summary>
        public void OnDisable()
        {
            GetComponent<Task>().TaskStarted -= StartTask;
            GetComponent<Task>().TaskOver -= FinishTask;
        }

        public void FinishTask()
        {
            finishEvents.Invoke();
        }

        public void StartTask()
        {
            startEvents.Invoke();
        }
    }
}
