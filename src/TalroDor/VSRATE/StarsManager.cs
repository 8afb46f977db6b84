/*
 * Wires each serialized star button to one shared static event, so a click reports that button's
 * zero-based list index (first star gives 0) to every subscriber.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
    public class StarsManager : MonoBehaviour
    {
        public static event Action<int> onNewratingEvent;

        [SerializeField]
        private List<Button> stars = new List<Button>();

        private void Awake()
        {
            for (int i = 0; i < stars.Count; i++)
            {
                // Copied once per pass so each listener keeps its own index; a lambda that
                // captured i would give every star the final count.
                int index = i;
                stars[i].onClick.AddListener(() => OnStarClick(index));
            }
        }

        private void OnStarClick(int index)
        {
            if (onNewratingEvent != null)
            {
                onNewratingEvent(index);
            }
        }
    }
}
