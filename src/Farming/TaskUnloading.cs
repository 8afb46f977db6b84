/*
 * Initialises every unloading zone and sets repeatAmount to the zone count, so two zones give 2.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Farming
{
    public class TaskUnloading : Task
    {
        public List<UnloadingZone> unloadingZones;
        public override void Init()
        {
            repeatAmount = unloadingZones.Count;
            foreach (var item in unloadingZones)
            {
                item.Init();
            }
        }
    }
}
