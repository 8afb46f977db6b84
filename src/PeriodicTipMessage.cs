/*
 * Holds one periodic tip's category, short and full text and the action it triggers, with
 * TipProperty naming the world object or tutorial involved; Weight sets OneLine inspector column
 * widths.
 */
using OneLine;
using UnityEngine;

[System.Serializable]
public class PeriodicTipMessage
{
    [Weight(2)]
    public PeriodicTipMessageType type;
    [Weight(4)]
    public string shortText;
    [Weight(4)]
    public string fullText;
    [Weight(2)]
    public PeriodicTipActionTypes actionType;
    [Weight(2)]
    public TipProperty property;
    [Weight(1)]
    public PeriodicTipActionWeight actionWeight;
}

[System.Serializable]
public class TipProperty
{
    [Weight(1)]
    public WorldObjectType referenceWorldObjectType;
    [Weight(1)]
    public TutorialType referenceTutorialType;
}
