/*
 * Steps through the current mission's description, one slide per SetNextSlide call. currentSlide
 * starts at -1, so the first call shows entry 0. Once the index passes the last entry, control
 * moves to another screen and no text is shown.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class ScreenMissionText : Screen
    {

        public Text missionText;
        public Text missionName;
        public MissionController missions;
        public int currentSlide = -1;

        public void SetNextSlide()
        {
            currentSlide++;
            missions = MainController.instance.GetController<MissionController>();
            if (isLastSlide())
            {

                // When the active task is a TaskLookAt, the look screen is shown; otherwise
                // GUIController picks the screen for the current car.
                if (missions.currentMission.currentTask is TaskLookAt)
                {
                    MainController.instance.GetController<GUIController>().showScreen<ScreenLookAt>();
                }
                else
                {
                    MainController.instance.GetController<GUIController>().showScreenForCurrentCar();
                }
            }
            else
            {
                Debug.Log("Set text of currentSlide: " + currentSlide);
                missionText.text = missions.currentMission.discription[currentSlide];
                missionName.text = missions.currentMission.missionName;
            }
        }

        /// <summary>
        /// Reads missions, which SetNextSlide assigns before calling this method. With a 3-entry
        /// description, slide 3 is the first that returns true.
        /// </summary>
        public bool isLastSlide()
        {
            Debug.Log("missions.currentMission.discription.Count: " + missions.currentMission.discription.Count);
            Debug.Log("currentSlide >= missions.currentMission.discription.Count: " + (currentSlide >= missions.currentMission.discription.Count));
            return currentSlide >= missions.currentMission.discription.Count;
        }
    }
}
