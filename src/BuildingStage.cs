/*
 * Serializable pair of a BuildingScript and a stage id, which MultiMission applies through
 * SetStage when a mission starts.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

[Serializable]
public class BuildingStage
{
    public BuildingScript buildingStages;
    public int stageId;
}
