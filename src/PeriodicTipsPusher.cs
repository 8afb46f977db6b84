/*
 * Raises the tips controller's OnTimeToShowTip on a timer. Outside tutorial mode, Start schedules
 * the first Show after delayAfterShowFirstTip seconds when isNeedShowAtStart is set. Each Show
 * raises the event and, with isNeedRepeat, schedules itself again with the same delay, so 300
 * gives a tip every five minutes.
 */
using UnityEngine;
using Farming;

//Здесь указана логика вызова подсказки (пока только Интервал)
public class PeriodicTipsPusher : MonoBehaviour {

    private PeriodicTipsController tipsController;

    [SerializeField]
    private bool isNeedShowAtStart = true;

    [SerializeField]
    private bool isNeedRepeat = true;

    [SerializeField]
    private int delayAfterShowFirstTip = 300;

    void Start()
    {
        tipsController = MainController.instance.GetController<PeriodicTipsController>();

        if (isNeedShowAtStart)
        {
            if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.TUTORIAL)
            {
                Invoke("Show", delayAfterShowFirstTip);
            }
        }
    }

    [ContextMenu("Show")]
    void Show()
    {
        //Отсылаем запрос на вызов подсказок, каждый вопрос организуем отдельно.
        if (tipsController.OnTimeToShowTip != null)
        {
            tipsController.OnTimeToShowTip();
        }

        if (isNeedRepeat)
        {
            Invoke("Show", delayAfterShowFirstTip);
        }
    }
}
