/*
 * Subscribes to vehicle additions only when isNeedUseThis is set. It then fills each marker's
 * MultyInWorldMark with the vehicle's data and stores that mark on the PlayerObject.
 */
using DG.Tweening;
using UnityEngine;

public class AddTypedMarkToVehicles : AddMarkToVehicles
{
    [SerializeField]
    private bool isNeedUseThis;

    protected override void Awake() {
        if (isNeedUseThis)
            base.Awake();

    }

    protected override void DoMoreActions(PlayerObject obj, GameObject markGO)
    {
        SomeObjectData data = VehiclesAndEquipmentData.instance.GetSomeObjectData(obj);

        MultyInWorldMark mark = markGO.GetComponent<MultyInWorldMark>();
        mark.someObjectInWorldMarker.SetMarkWithData(data, true);
        obj.multyInWorldMark = mark;
    }
}
