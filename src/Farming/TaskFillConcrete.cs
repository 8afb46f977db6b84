/*
 * Starts a concrete step by activating the assigned asphalt zone spawner object.
 */
using UnityEngine;

namespace Farming
{
    public class TaskFillConcrete : Task
    {
        public float minAmount = 0f;
        public AsphaltZoneSpawner zoneSpawner;

        public override void Init()
        {
            repeatAmount = 1;
            zoneSpawner.gameObject.SetActive(true);
        }
    }
}
