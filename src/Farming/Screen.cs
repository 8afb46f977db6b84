/*
 * Base class for a UI screen. Showing or hiding it switches every GameObject in canvases on or
 * off. Its two flags tell GUIController whether the screen pauses time and whether it opens as a
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Farming
{
    public class Screen : MonoBehaviour
    {
        public List<GameObject> canvases;
        public GUIController controller;

        public bool screenPauseGame;
        public bool isPoppup;

        public virtual void Init(GUIController controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Show is virtual and can be extended by subclasses, but Hide is not virtual.
        /// </summary>
        public virtual void Show()
        {
            foreach (var item in canvases)
            {
                item.SetActive(true);
            }
        }

        public void Hide()
        {
            foreach (var item in canvases)
            {
                item.SetActive(false);
            }
        }
    }
}
