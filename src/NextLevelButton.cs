/*
 * Advances to the next mission and reloads the Farm scene; after the last mission it switches to
 * free play instead.
 */
using UnityEngine;
using Farming;

public class NextLevelButton : MonoBehaviour
{
   public void Click()
    {
        DataController dc = MainController.instance.GetController<DataController>();
        var mc = MainController.instance.GetController<MissionController>();
        // With 5 missions, index 4 switches to free play and clears the target tutorial flag,
        // while indices 0 to 3 just increment.
        if (dc.currentMission == mc.missions.Count-1)
        {              
            if (dc.isNeedSetTargetTutorial) dc.isNeedSetTargetTutorial = false;
            dc.mode = DataController.GameMode.FREEPLAY;
        }
        else dc.currentMission += 1;
        LoadController.LoadScene("Farm");
    }
}
