/*
 * Spawns a marker for the field after loading, whether or not the field is purchased. It keeps the
 * marker's InWorldMarkWithPercents up to date with next-stage data, summary progress and the stage
 * timer as the field raises events.
 */
using DG.Tweening;
using Farming;
using UnityEngine;

public class AddTypedMarkToField : AddMarkToField
{
    private InWorldMarkWithPercents mark;
    private GameObject markFGO;
    private FieldStageData fieldStageData;

    protected override void Awake()
    {
        if (isNeedUse)
        {
            field = GetComponent<Field>();
            field.OnLoadEnd += AddMarker;
            field.OnFieldFullFill += SetMark;
            field.OnFieldSummaryProgressChanged += SetPercentsValue;
            field.OnChangeStageTimer += SetTimeValue;
        }
    }

    protected override void AddMarker()
    {
        SpawnMark();
    }

    /// <summary>
    /// The mark component is looked up lazily from the spawned object, so progress or timer events
    /// that arrive before spawning find no component and are ignored.
    /// </summary>
    protected override void DoMoreActions(GameObject markGO)
    {
        markFGO = markGO;
        CheckMark();
        if (mark)
        {
            SetMark();
            SetPercentsValue(field.getSummaryProgress());
        }
    }

    private void SetMark()
    {
        if (!mark)
            return;
        // With no next stage chosen, the mark shows the most likely next stage with the flag
        // false; otherwise it shows the chosen stage with the flag true.
        if (field.nextStage == Stage.stageType.None)
        {
            fieldStageData = MainController.instance.GetController<FieldsController>().GetMostLikelyNextStage(field.currentStage, field.fieldType);
            mark.SetMarkWithData(fieldStageData, false);
        }
        else
        {
            fieldStageData = FieldData.instance.GetFieldStageDataByType(field.nextStage);
            mark.SetMarkWithData(fieldStageData, true);
        }
    }

    private void CheckMark()
    {
        if (!mark && markFGO)
        {
            mark = markFGO.GetComponent<InWorldMarkWithPercents>();
        }
    }

    private void SetPercentsValue(float value)
    {
        CheckMark();
        if (mark)
            mark.SetPercents(value);
    }

    private void SetTimeValue(float value)
    {
        CheckMark();
        if (mark)
            mark.SetTime(value);
    }
}
