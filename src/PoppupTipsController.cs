/*
 * Keeps the popup tip list and shows tips through ScreenPoppupTip. Callers look tips up by car or
 * item type. The public overloads fill the other type with a fixed value that the private filter
 * never compares. ShowTipMessage marks a tip as shown so later lookups skip it, and it ignores the
 * null a lookup returns once every matching tip is used up.
 */
using Farming;
using OneLine;
using UnityEngine;

public class PoppupTipsController : Controller {

    [Header("AllMessages")]
    [SerializeField, HideLabel, OneLine(Header = LineHeader.Short)]
    private PoppupTipMessage[] messages;

    /// <summary>
    /// Picks from all tips, whatever their type or shown flag.
    /// </summary>
    public PoppupTipMessage GetRandomTipMessage_ForLoad()
    {
        return messages[Random.Range(0, messages.Length)];
    }

    public PoppupTipMessage GetRandomTipMessageByType(CarType carType)
    {
        return GetRandomTipMessageByType(PoppupTipUsageType.Car, carType, ItemType.BiogasMachine0);
    }

    public PoppupTipMessage GetRandomTipMessageByType(ItemType itemType)
    {
        return GetRandomTipMessageByType(PoppupTipUsageType.Item, CarType.BigBud747, itemType);
    }

    /// <summary>
    /// Предоставляет случайное сообщение по указанному типу
    /// </summary>
    /// <returns></returns>
    private PoppupTipMessage GetRandomTipMessageByType(PoppupTipUsageType usageType, CarType carType, ItemType itemType)
    {
        //Создаем новый список в который занесем множество подходящих сообщений
        var list = new System.Collections.Generic.List<PoppupTipMessage>();
        foreach (var message in messages)
        {
            //Первая проверка требуется, чтобы подсказки больше не встречались
            if (message.isAlreadyShown == false && message.property.usageType == usageType)
            {
                // For a Car lookup, only carType is compared, so the BiogasMachine0 filler has no
                // effect; Item lookups likewise ignore carType.
                switch (usageType)
                {
                    case PoppupTipUsageType.Car:
                        if (message.property.carType == carType)
                        {
                            list.Add(message);
                        }
                        break;
                    case PoppupTipUsageType.Item:
                        if (message.property.itemType == itemType)
                        {
                            list.Add(message);
                        }
                        break;
                }
            }
        }

        if (list.Count > 0)
        {
            return list[Random.Range(0, list.Count)];
        }
        else
        {
            return null;
        }
    }

    public void ShowTipMessage(PoppupTipMessage poppupTip)
    {
        if (poppupTip != null)
        {
            // The tip is marked before the screen opens, so lookups by type never offer it again.
            poppupTip.isAlreadyShown = true;
            var guiController = MainController.instance.GetController<GUIController>();
            var screen = guiController.FindScreen<ScreenPoppupTip>() as ScreenPoppupTip;
            screen.SetTipText(poppupTip.text);
            guiController.showScreen<ScreenPoppupTip>();
        }
    }

    public void ShowTipMessageByType(CarType carType)
    {
        ShowTipMessage(GetRandomTipMessageByType(carType));
    }

    public void ShowTipMessageByType(ItemType itemType)
    {
        ShowTipMessage(GetRandomTipMessageByType(itemType));
    }
}
