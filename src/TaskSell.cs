/*
 * Progresses each time the sell dialog's extra confirm button fires. In career mode the dialog is
 * looked up and subscribed on enable, and OnDisable unsubscribes only when a dialog was found.
 */
using Farming;
using System;
using UnityEngine;

public class TaskSell : Task
{
    [Header("Task Sell")]
    ScreenSellDialog screenSellDialog;
    public override void Init()
    {
        base.Init();
        repeatAmount = 1;
    }
    void OnEnable()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.TUTORIAL)
        {
            screenSellDialog = MainController.instance.GetController<GUIController>().FindScreen<ScreenSellDialog>() as ScreenSellDialog;
            screenSellDialog.OnConfirmButtonExtra += CompleteTask;
        }
    }
    void OnDisable()
    {
        if (screenSellDialog)
        {
            screenSellDialog.OnConfirmButtonExtra -= CompleteTask;
        }
    }

    void CompleteTask ()
    {
        Progress();
    }
}
