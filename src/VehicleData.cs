/*
 * Vehicle shop data with an added car type, weighted wider in the one-line inspector row.
 */
using OneLine;
using UnityEngine;

[System.Serializable]
public class VehicleData : SomeObjectData
{
    [Weight(3f)]
    public CarType type;
}
