/*
 * Click handler that opens the GUI screen for the current car.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    public void Click()
    {
        Farming.MainController.instance.GetController<Farming.GUIController>().showScreenForCurrentCar();
    }
}
