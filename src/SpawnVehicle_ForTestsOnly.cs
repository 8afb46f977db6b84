/*
 * Test helper that spawns vehicles on Init. Each listed car is placed along a line spaced by
 * localDeltaPos from this object. Each listed item uses the same offsets but sits 10 units behind.
 * All take this object's rotation.
 */
using UnityEngine;
using Farming;
using System.Collections.Generic;

public class SpawnVehicle_ForTestsOnly : ForTestOnly
{
    public List<CarType> startCarTypes;
    public List<ItemType> startItemTypes;

    public Vector3 localDeltaPos;

    public override void Init()
    {
        AddStartVehicles();
    }

    void AddStartVehicles()
    {
        VehicleDataController dc = MainController.instance.GetController<VehicleDataController>();

        // Spawn cars
        for (int i = 0; i < startCarTypes.Count; i++)
        {
            // Example: i = 2 places the third car at position + 2 * localDeltaPos.
            dc.SpawnVehicleByType(startCarTypes[i], 
                transform.position + localDeltaPos * i, transform.eulerAngles);
        }

        for (int i = 0; i < startItemTypes.Count; i++)
        {
            dc.SpawnVehicleItemByType(startItemTypes[i],
                transform.position + localDeltaPos * i - transform.forward * 10,
                transform.eulerAngles);
        }
    }
}
