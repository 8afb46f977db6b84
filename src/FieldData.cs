/*
 * Scene singleton that maps stage types to timing data, reachable through instance once its Awake
 * has run.
 */
using System.Linq;
using UnityEngine;


public class FieldData : MonoBehaviour
{
    public static FieldData instance;

    [OneLine.OneLine(Header = OneLine.LineHeader.Short), OneLine.HideLabel]
    [SerializeField]
    FieldStageData[] stageData;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns the first entry for the stage type, or null if none is configured.
    /// </summary>
    public FieldStageData GetFieldStageDataByType(Farming.Stage.stageType type)
    {
        return stageData.FirstOrDefault(x => x.stageType == type);
    }
}
