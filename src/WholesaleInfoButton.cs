/*
 * Opens the wholesale screen, but on the first click shows a tutorial dialog instead. Confirming
 * that dialog opens the screen and stores a PlayerPrefs flag, so later clicks go straight to the
 * screen.
 */
using UnityEngine;
using Farming;

public class WholesaleInfoButton : MonoBehaviour
{
    private bool isAlreadyFirstShow;
    private string prefKey = "wholesaleScreenAlreadyFirstShow";

    private void Awake()
    {
        if (PlayerPrefs.HasKey(prefKey))
        {
            // Stored as 1 or 0; any other stored number reads as not yet shown.
            isAlreadyFirstShow = PlayerPrefs.GetInt(prefKey) == 1 ? true : false;
        }
    }

    public void OnClick()
    {
        if (isAlreadyFirstShow)
        {
            MainController.instance.GetController<GUIController>().showScreen<ScreenWholesaleInfo>();
        }
        else
        {
            ScreenNewDialog dialog = MainController.instance.GetController<GUIController>().FindScreen<ScreenNewDialog>() as ScreenNewDialog;

            // Dismissing the dialog leaves the flag unset, so it appears again on the next click.
            dialog.SetDialog
                (
                    "",
                    "Here you can observe the market prices changing over time",
                    () => { MainController.instance.GetController<GUIController>().showScreen<ScreenWholesaleInfo>(); isAlreadyFirstShow = true; PlayerPrefs.SetInt(prefKey, isAlreadyFirstShow ? 1 : 0); },
                    () => { },
                    "Ok",
                    false, "", InfoManType.Tutorial);

            MainController.instance.GetController<GUIController>().showScreen<ScreenNewDialog>();
        }
    }
}
