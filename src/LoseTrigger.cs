/*
 * When an object tagged Player enters this trigger, the restore dialog asks "Restart?". Confirming
 * calls RestoreController.Restore and then shows the screen for the current car.
 */
using Farming;
using UnityEngine;
public class LoseTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MainController.instance.GetController<GUIController>().showScreen<ScreenRestoreDialog>();

            var restoreDialog = MainController.instance.GetController<GUIController>().FindScreen<ScreenRestoreDialog>() as ScreenRestoreDialog;

            restoreDialog.SetData(string.Empty, "Restart?", () =>
            {
                MainController.instance.GetController<RestoreController>().Restore();
                MainController.instance.GetController<GUIController>().showScreenForCurrentCar();
            }, null);
        }
    }
}
