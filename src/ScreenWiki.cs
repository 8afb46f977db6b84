/*
 * Extends Show: when DataController asks for a targeted tutorial of a type other than None, the
 * flag is cleared and TuturialInfoController shows that tutorial once. With type None, the flag
 * stays set for a later Show.
 */
using UnityEngine;
using Farming;

public class ScreenWiki : Screen
{
    public override void Show()
    {
        base.Show();

        GoToTargetTutorial();
    }

    private void GoToTargetTutorial()
    {
        if(DataController.Instance.isNeedShowTargetTutorial)
        {
            if(DataController.Instance.tutorialType!=TutorialType.None)
            {
                DataController.Instance.isNeedShowTargetTutorial = false;
                MainController.instance.GetController<TuturialInfoController>().ShowTutorialByType(DataController.Instance.tutorialType);
            }
        }
    }
}
