/*
 * Shows the pause screen through the GUI controller when clicked.
 */
using UnityEngine;
using Farming;

public class PauseButton : MonoBehaviour
{
    public void Click()
    {
        MainController.instance.GetController<GUIController>().showScreen<ScreenPause>();
    }
}
