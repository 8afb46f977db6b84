/*
 * On click, counts map openings, sends the running count in an analytics event, switches the map
 * screen's camera state and then shows that screen.
 */
using UnityEngine;
using UnityEngine.Analytics;

namespace Farming
{
    public class MapButton : MonoBehaviour
    {
        /// <summary>
        /// Starts at zero for each component instance and is not saved, so the first click reports
        /// 1.
        /// </summary>
        private int openMapInThisSession;

        public void OnClick()
        {
            openMapInThisSession += 1;
            string analyticName = "open global map";
            Analytics.CustomEvent(analyticName, new System.Collections.Generic.Dictionary<string, object>
            {
                { "count of opening map", openMapInThisSession },
                
            });



            var screenMap = MainController.instance.GetController<GUIController>().FindScreen<ScreenMap>() as ScreenMap;
            screenMap.switchCameraState();
            MainController.instance.GetController<GUIController>().showScreen<ScreenMap>();
            Debug.Log("Map button pressed");
        }
    }
}
