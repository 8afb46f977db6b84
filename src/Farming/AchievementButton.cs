/*
 * OnClick asks the GUI controller, reached through the main controller singleton, to show the
 * achievement screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class AchievementButton : MonoBehaviour
    {
        public void OnClick()
        {
            MainController.instance.GetController<GUIController>().showScreen<ScreenAchievement>();
        }
    }
}
