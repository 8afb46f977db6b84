/*
 * A serializable list of the missions in one tutorial part. GetAllMissions returns the list
 * itself, not a copy.
 */
using Farming;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TutorialPart
{
    [SerializeField]
    private List<MultiMission> missions = new List<MultiMission>();

    public List<MultiMission> GetAllMissions()
    {
        return missions;
    }
}
