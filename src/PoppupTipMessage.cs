/*
 * Data for a popup tip: its text, whether it has been shown, and the car or item type it belongs
 * to, chosen by usageType.
 */
using OneLine;
using UnityEngine;

[System.Serializable]
public class PoppupTipMessage {
    public bool isAlreadyShown;
    [Weight(4)]
    public string text;
    [Weight(3)]
    public PoppupTipProperty property;
}

[System.Serializable]
public class PoppupTipProperty
{
    [Weight(1)]
    public PoppupTipUsageType usageType;
    [Weight(1)]
    public CarType carType;
    [Weight(1)]
    public ItemType itemType;
}
