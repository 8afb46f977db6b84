/*
 * Asks for confirmation before leaving. Fills the dialog screen with an empty title, "Are you
 * sure?" and Yes/No buttons, where Yes loads the Menu scene and No does nothing, then shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    public void Click()
    {
        string title = string.Empty;
        string message = "Are you sure?";
        ScreenNewDialog screenNewDialog = Farming.MainController.instance.GetController<Farming.GUIController>().FindScreen<ScreenNewDialog>() as ScreenNewDialog;
        screenNewDialog.SetDialog(title, message, () => { LoadController.LoadScene("Menu"); }, () => { }, "Yes", "No", InfoManType.Tutorial);
        Farming.MainController.instance.GetController<Farming.GUIController>().showScreen<ScreenNewDialog>();
    }


}
