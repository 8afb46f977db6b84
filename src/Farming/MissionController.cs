/*
 * At start in tutorial mode it runs the current mission; in any other mode it deactivates every
 * active WayPoint object found. In tutorial mode it may first replace the missions list with the
 * chosen tutorial part's missions, sending an analytics event when the saved mission is the first
 * or last one. It then picks the mission by the saved index, steps it, and opens the mission text
 * screen when the mission has description slides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace Farming
{
    public class MissionController : Controller
    {
        private GUIController gui;
        private NavigationController navigation;

        public List<MultiMission> missions;

        public MultiMission currentMission;

        void Start()
        {
            if(MainController.instance.GetController<DataController>().mode == DataController.GameMode.TUTORIAL)
            {
                if(DataController.Instance.isNeedSetTargetTutorial)
                {
                    missions = MainController.instance.GetController<TutorialController>().GetPartBuyId(DataController.Instance.targetTutorialTypeId).GetAllMissions();

                    if(DataController.Instance.currentMission == 0)
                    {
                        SendAnalitics("start first mission in tutorial", MainController.instance.GetController<TuturialInfoController>().GetTextTutorialById(DataController.Instance.targetTutorialTypeId));
                    }
                    else if(DataController.Instance.currentMission == missions.Count - 1)
                    {
                        SendAnalitics("start last mission in tutorial", MainController.instance.GetController<TuturialInfoController>().GetTextTutorialById(DataController.Instance.targetTutorialTypeId));
                    }
                }

                // The saved mission number must lie within the list, which is either the tutorial
                // part's list or the one set in the inspector.
                currentMission = missions[MainController.instance.GetController<DataController>().currentMission];
                currentMission.Step();

                if(currentMission.discription.Count > 0)
                {
                    MainController.instance.GetController<GUIController>().showScreen<ScreenMissionText>();
                    (MainController.instance.GetController<GUIController>().FindScreen<ScreenMissionText>() as ScreenMissionText).SetNextSlide();
                }
            }
            else
            {
                WayPoint[] way = FindObjectsOfType<WayPoint>();
                foreach(WayPoint w in way)
                {
                    w.gameObject.SetActive(false);
                }
            }
            
        }

        /// <summary>
        /// Sends a custom analytics event whose only parameter is the tutorial's name text under
        /// the key "tutorial type".
        /// </summary>
        private void SendAnalitics( string name, TextTutorual tutor )
        {
            Analytics.CustomEvent(name,new Dictionary<string, object>()
            {
                { "tutorial type",tutor.NameText}
            });
        }

        /// <summary>
        /// Calls Victory on the current mission from the component's context menu in the editor.
        /// </summary>
        [ContextMenu("Victory")]
        void Victory()
        {
            currentMission.Victory();
        }
    }
} 
