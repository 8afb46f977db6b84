/*
 * Keeps the list of UI screens and switches between them. On Awake it merges every active Screen
 * in the scene into the list set in the Inspector, without adding duplicates. Each show method
 * picks a screen by type, by reference, or by car type and drive mode, then goes through
 * ShowSelectedScreen. That method saves the game and, unless the target is a popup, hides the
 * non-static screens and records the target as active. It then shows the target and pauses time if
 * the active screen asks for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Farming
{
    public class GUIController : Controller
    {
        public List<Screen> screens;
        public Screen activeScreen;

        private void Awake()
        {
            // FindObjectsOfType only returns active objects, so screens on inactive objects must
            // already be in the Inspector list.
            List<Screen> sceneScreens = FindObjectsOfType<Screen>().OfType<Screen>().ToList();
            foreach (var item in sceneScreens)
            {
                if (!screens.Contains(item))
                {
                    screens.Add(item);
                }
            }
        }

        /// <summary>
        /// The first screen in list order that is a T wins, and subclasses of T also match.
        /// </summary>
        public void showScreen<T>() where T : Screen
        {
            foreach (var item in screens)
            {
                if (item is T)
                {
                    ShowSelectedScreen(item);
                    return;
                }
            }

            Debug.LogError("Not found screen " + typeof(T).Name + " to show");
        }

        public void showScreen(Screen screen)
        {
            foreach (var item in screens)
            {
                if (screen.Equals(item))
                {
                    ShowSelectedScreen(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Both the car type and the drive mode must match. If none does, nothing is shown and
        /// nothing is logged.
        /// </summary>
        public void showScreen(CarType carType, ScreenControl.DrivingMode driveMode)
        {
            foreach (var item in screens)
            {
                if (item is ScreenControl && (item as ScreenControl).type == carType && (item as ScreenControl).ScreenMode == driveMode)
                {
                    ShowSelectedScreen(item);
                    break;
                }
            }
        }


        /// <summary>
        /// Shows the on-foot control screen when the player has no current car, and the car control
        /// screen otherwise.
        /// </summary>
        public void showScreenForCurrentCar()
        {
            if (MainController.instance.GetController<PlayerController>().currentCar == null)
                this.showScreen<ScreenPlayerControl>();
            else this.showScreen<ScreenControl>();

        }

        public Screen FindScreen<T>() where T : Screen
        {
            foreach (var item in screens)
            {
                if (item is T)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first screen of type T is compared with activeScreen. The method returns false
        /// when the list holds no T.
        /// </summary>
        public bool isActiveScreen<T>() where T : Screen
        {
            foreach (var item in screens)
            {
                if (item is T)
                {
                    return activeScreen.Equals(item);
                }
            }
            return false;
        }

        private void ShowSelectedScreen(Screen s)
        {
            if (MainController.instance.GetController<GameController>())
            {
                MainController.instance.GetController<GameController>().Save();
            }

            // A popup is shown over the current screen without hiding it and without replacing
            // activeScreen.
            if (!s.isPoppup)
            {
                HideAllScreens();
                activeScreen = s;
            }

            s.Show();

            // For a popup this checks the screen underneath it, not the popup's own flag.
            if (activeScreen && activeScreen.screenPauseGame)
            {
                PauseGame();
            }
        }

        private void HideAllScreens()
        {
            // Time is resumed before hiding, so leaving a screen that paused the game does not
            // leave timeScale at 0.
            if (activeScreen && activeScreen.screenPauseGame)
            {
                ResumeGame();
            }

            foreach (var item in screens)
            {
                // Screens of type ScreenStatic stay visible through every switch.
                if (!(item is ScreenStatic))
                {
                    item.Hide();
                }
            }
        }


        public void PauseGame()
        {
            Time.timeScale = 0;
        }

        public void ResumeGame()
        {
            Time.timeScale = 1;
        }


    }
}
