/*
 * Inspector-editable timing entry for one stage: the wait before the stage and whether a
 * notification is wanted.
 */
using Farming;
using UnityEngine;

[System.Serializable]
public class FieldStageData : SimpleSomeObjectData
{
    [OneLine.Weight(4)]
    public Stage.stageType stageType;
    [OneLine.Weight(1)]
    public float timeBeforeStage;
    public bool isNeedSendNotification = false;
}
