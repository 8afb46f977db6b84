/*
 * Holds the configured periodic tips and carries them out. Listeners of OnTimeToShowTip pick a tip
 * by category with GetRandomTipMessageByType and pass it to ShowMessage. ShowMessage either sets
 * DataController up for a tutorial and shows the wiki screen, or pulses map markers of a world
 * object type and switches to the map screen. ShowRandomMessageByType does both steps and skips
 * the show when no tip of the category exists.
 */
using System;
using System.Collections.Generic;
using OneLine;
using UnityEngine;
using Farming;

public class PeriodicTipsController : Controller {

    [Header("AllMessages")]
    [SerializeField, HideLabel, OneLine(Header = LineHeader.Short)]
    private PeriodicTipMessage[] messages;

    /// <summary>
    /// Invoked by PeriodicTipsPusher on its timer; it stays null until something subscribes.
    /// </summary>
    public Action OnTimeToShowTip;

    private ScreenNewDialog dialogScreen;

    [Header("Settings")]
    [SerializeField]
    private float scaleDuration = 3f;

    /// <summary>
    /// Предоставляет случайное сообщение по указанному типу
    /// </summary>
    /// <param name="targetTipMessageType"></param>
    /// <returns></returns>
    public PeriodicTipMessage GetRandomTipMessageByType(PeriodicTipMessageType targetTipMessageType)
    {
        //Создаем новый список в который занесем множество подходящих сообщений
        List<PeriodicTipMessage> tipMessages = new List<PeriodicTipMessage>();
        // Every tip of the category is an equal candidate. Random.Range with int bounds excludes
        // the upper bound, so three matches give each one a one-in-three chance.
        foreach (var message in messages)
        {
            if (message.type == targetTipMessageType)
            {
                tipMessages.Add(message);
            }
        }

        if (tipMessages.Count > 0 )
        {
            return tipMessages[UnityEngine.Random.Range(0, tipMessages.Count)];
        }
        else
        {
            // With no match the method logs an error and returns null, so callers have to check
            // the result.
            UnityEngine.Debug.LogErrorFormat("HAVE NOT TIP MESSAGE AT CONTROLLER BY NEEDED TYPE; targetTipMessageType = {0}", targetTipMessageType);
            return null;
        }
    }

    /// <summary>
    /// Вызывает показ сообщения на заранее созданном объекте в сцене
    /// </summary>
    /// <param name="targetTipMessageType"></param>
    public void ShowRandomMessageByType(PeriodicTipMessageType targetTipMessageType)
    {
        var tipMessage = GetRandomTipMessageByType(targetTipMessageType);
        if (tipMessage != null)
            ShowMessage(tipMessage);
    }

    //Здесь решается что надо сделать в зависимости от поля ActionType
    public void ShowMessage(PeriodicTipMessage tip)
    {
        // Action types other than these two cases do nothing.
        switch (tip.actionType)
        {
            case PeriodicTipActionTypes.GoToTutorial:
                //Тут собственно перемещение в туториал
                DataController.Instance.tutorialType = tip.property.referenceTutorialType;
                DataController.Instance.isNeedShowTargetTutorial = true;
    
                MainController.instance.GetController<GUIController>().showScreen<ScreenWiki>();
                break;
            case PeriodicTipActionTypes.GoToMap:

                //Сначала анимация
                DoScaleReferenceWorldObjectType(tip.property.referenceWorldObjectType, tip.actionWeight);

                //Далее перемещение на карту
                ShowMapScreen();
                break;
        }
    }

    /// <summary>
    /// Collects the ScaleObject of each WorldMapMarkIcon in the scene whose type matches. It then
    /// scales all of them, or one picked at random, according to actionWeight; nothing happens when
    /// no marker matches.
    /// </summary>
    private void DoScaleReferenceWorldObjectType(WorldObjectType worldObjectType, PeriodicTipActionWeight actionWeight)
    {
        WorldMapMarkIcon[] allMarkMapObjects = UnityEngine.Object.FindObjectsOfType<WorldMapMarkIcon>();
        List<ScaleObject> toScale = new List<ScaleObject>();

        foreach (var mapObject in allMarkMapObjects)
        {
            if(mapObject.worldObjectType == worldObjectType)
            {
                ScaleObject scale = mapObject.GetComponent<ScaleObject>();
                if (scale)
                {
                    toScale.Add(scale);
                }
            }
        }

        //Скейлим все маркеры или один случайный
        if (toScale.Count > 0)
        {
            switch (actionWeight)
            {
                case PeriodicTipActionWeight.All:
                    foreach (var targetObj in toScale)
                    {
                        targetObj.DoScale(scaleDuration);
                    }
                    break;
                case PeriodicTipActionWeight.One:
                    toScale[UnityEngine.Random.Range(0, toScale.Count)].DoScale(scaleDuration);
                    break;
            }
        }
    }

    /// <summary>
    /// The map screen is initialised and its camera state switched before it is shown.
    /// </summary>
    private void ShowMapScreen()
    {
        (MainController.instance.GetController<GUIController>().FindScreen<ScreenMap>() as ScreenMap)
            .Init(MainController.instance.GetController<GUIController>());
        (MainController.instance.GetController<GUIController>().FindScreen<ScreenMap>() as ScreenMap)
            .switchCameraState();
        MainController.instance.GetController<GUIController>().showScreen<ScreenMap>();
    }
}
