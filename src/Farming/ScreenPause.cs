/*
 * Each time the pause screen is enabled, fills it with the current mission's name and its
 * description entries joined by spaces.
 */
using Farming;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class ScreenPause : Screen
    {
        public Text missionName;
        public Text missionText;

        public void OnEnable()
        {
            MissionController mc = MainController.instance.GetController<MissionController>();
            string text = string.Empty;
            string name = "PAUSE";

            // With no MissionController or no current mission, the title falls back to "PAUSE" and
            // the text stays empty. Joined text keeps a trailing space.
            if (mc != null && mc.currentMission != null)
            {
                foreach (string s in mc.currentMission.discription)
                {
                    text += s + " ";
                }

                name = mc.currentMission.missionName;
            }

            missionText.text = text;
            missionName.text = name;
        }
    }
}
