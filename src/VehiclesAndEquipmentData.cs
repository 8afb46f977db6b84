/*
 * Gives global lookup of vehicle and equipment data by type through a static instance set in
 * Awake. Each lookup returns the first entry whose type matches, or null if none does. The
 * GetSomeObjectData overloads return either kind as SomeObjectData. Awake also hooks SaveData and
 * LoadData to the vehicle data controller's save and load events.
 */
using Farming;
using UnityEngine;
using System.Linq;

public class VehiclesAndEquipmentData : MonoBehaviour
{
    public static VehiclesAndEquipmentData instance;

    [SerializeField] private VehicleDataController vehicleDataController;

    [Header("Vehicles")]
    [SerializeField] [OneLine.OneLine(Header = OneLine.LineHeader.Short)] [OneLine.HideLabel] private VehicleData[] vehicles;
    [Header("Equipment")]
    [SerializeField] [OneLine.OneLine(Header = OneLine.LineHeader.Short)] [OneLine.HideLabel] private Equipment[] equipment;

    private void Awake()
    {
        instance = this;
        vehicleDataController.OnSave += SaveData;
        vehicleDataController.OnLoad += LoadData;
    }

    public Equipment GetEquipmentByType(ItemType type)
    {
        return equipment.FirstOrDefault(x => x.type == type);
    }

    public VehicleData GetVehicleByType(CarType type)
    {
        return vehicles.FirstOrDefault(x => x.type == type);
    }

    public SomeObjectData GetSomeObjectData(ItemType type)
    {
        return GetEquipmentByType(type);
    }

    public SomeObjectData GetSomeObjectData(CarType type)
    {
        return GetVehicleByType(type);
    }

    /// <summary>
    /// Chooses the lookup by the object's runtime type; anything that is neither a Vehicle nor an
    /// Item gives null.
    /// </summary>
    public SomeObjectData GetSomeObjectData(PlayerObject po)
    {
        if (po is Vehicle)
        {
            return GetSomeObjectData((po as Vehicle).carType);
        }
        else if (po is Item)
        {
            return GetSomeObjectData((po as Item).itemType);
        }

        return null;
    }

    public void SaveData()
    {
    }

    public void LoadData()
    {
    }
}
