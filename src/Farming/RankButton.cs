/*
 * Click handler that asks the GUI controller to show the ranks screen.
 */
using UnityEngine;
namespace Farming
{
    public class RankButton : MonoBehaviour
    {
        public void OnClick()
        {
            MainController.instance.GetController<GUIController>().showScreen<ScreenAboutRanks>();
        }
    }
}
