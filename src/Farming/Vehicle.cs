/*
 * Holds a vehicle's type, drive mode and camera target; the target defaults to the vehicle's own
 * transform at Start, and the list index comes from VehicleDataController.
 */
using UnityEngine;

namespace Farming
{
    public class Vehicle : PlayerObject
    {
        public CarType carType;
        public ScreenControl.DrivingMode currentDriveMode;
        public Transform cameraTarget;


        [HideInInspector]
        public int id;

        void Start()
        {
            if (cameraTarget == null) cameraTarget = transform;
        }

        public int GetIdInVehicleList()
        {
            return MainController.instance.GetController<VehicleDataController>().GetVehicleId(this);
        }
    }
}
