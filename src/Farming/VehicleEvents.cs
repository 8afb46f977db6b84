using System;

namespace Farming
{
    public class VehicleEvents
    {
        public static Action<Vehicle> LeaveCar;
        public static Action<Vehicle> EnterCar;
    }
}
