/*
 * Tracks which vehicle, if any, the player is driving, and keeps the cameras and listeners in step
 * with that choice. Assigning currentCar is the one switch point. Null means the player is on
 * foot, so the walking transform and the first-person camera take over; a vehicle hands both to
 * the third-person camera. Listeners learn of each switch through two delegate fields: one passes
 * only the followed transform, the other also passes the active camera. Spawning, drive/work mode
 * toggling and lookup by type all work on the cars list and the current vehicle.
 */
using CnControls;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class PlayerController : Controller
    {
        public List<Vehicle> cars;

        public Vehicle _current_car;
        public Player player_walking;
        public bool isEmployee;
        public Camera FirstPersonCamera;
        public Camera ThirdPersonCamera;

        /// <summary>
        /// Every assignment reruns the camera and listener updates, even when the value is the
        /// same; reading has no side effects.
        /// </summary>
        public Vehicle currentCar
        {
            get { return _current_car; }
            set
            {
                _current_car = value;

                if (_current_car == null)
                {
                    // On foot, the third-person camera still receives the walking transform as its
                    // target although it is switched off below, and listeners get the first-person
                    // camera as the second argument.
                    ThirdPersonCamera.GetComponent<RCCCarCamera>().playerCar = player_walking.transform;
                    if (OnChangeCurrentCar != null)
                        OnChangeCurrentCar(player_walking.transform);
                    if (OnChangeCurrentCar_Full != null)
                        OnChangeCurrentCar_Full(player_walking.transform, FirstPersonCamera.transform);
                    FirstPersonCamera.gameObject.SetActive(true);
                    ThirdPersonCamera.gameObject.SetActive(false);
                }
                else
                {
                    ThirdPersonCamera.GetComponent<RCCCarCamera>().playerCar = _current_car.transform;
                    if (OnChangeCurrentCar != null)
                        OnChangeCurrentCar(_current_car.transform);
                    if (OnChangeCurrentCar_Full != null)
                        OnChangeCurrentCar_Full(_current_car.transform, ThirdPersonCamera.transform);
                    FirstPersonCamera.gameObject.SetActive(false);
                    ThirdPersonCamera.gameObject.SetActive(true);
                }
            }
        }

        public Action<Transform> OnChangeCurrentCar;
        public Action<Transform, Transform> OnChangeCurrentCar_Full;

        /// <summary>
        /// ContextMenu exposes this in the Inspector. Reassigning the property to itself reapplies
        /// the camera state and raises both delegates again without choosing a new vehicle.
        /// </summary>
        [ContextMenu("Update Player")]
        public void Update_Player()
        {
            currentCar = currentCar;
        }

        #region single item methods
        /// <summary>
        /// Needs currentCar set. Every listed car is hidden first, then only the current one is
        /// shown and placed at the given transform's position and rotation.
        /// </summary>
        public void SpawnCar(Transform position)
        {
            foreach (Vehicle car in cars)
            {
                car.gameObject.SetActive(false);
            }
            currentCar.gameObject.SetActive(true);
            currentCar.transform.position = position.position;
            currentCar.transform.rotation = position.rotation;

            Debug.Log("Car angles: " + currentCar.transform.localEulerAngles);
            Debug.Log("Position angles: " + position.localEulerAngles);

            Debug.Log("Car position: " + currentCar.transform.position);
            Debug.Log("Point pos: " + position.position);

            // The main camera follows the vehicle transform unless a separate cameraTarget is
            // assigned; Vehicle.Start fills an empty cameraTarget with the vehicle's own
            // transform.
            if (currentCar.cameraTarget == null)
            {
                Camera.main.GetComponent<RCCCarCamera>().playerCar = currentCar.transform;
                Camera.main.GetComponent<RCCCameraOrbit>().target = currentCar.transform;
            }
            else
            {
                Camera.main.GetComponent<RCCCarCamera>().playerCar = currentCar.cameraTarget ;
                Camera.main.GetComponent<RCCCameraOrbit>().target = currentCar.cameraTarget;
            }
            MainController.instance.GetController<GUIController>().showScreen(currentCar.carType, currentCar.currentDriveMode);
        }

        /// <summary>
        /// Flips between DRIVEMODE and WORKMODE. Any other mode is left unchanged, but the screen
        /// is still refreshed.
        /// </summary>
        public void SwitchCarWorkingMode()
        {
            switch (currentCar.currentDriveMode)
            {
                case ScreenControl.DrivingMode.DRIVEMODE:
                    currentCar.currentDriveMode = ScreenControl.DrivingMode.WORKMODE;
                    break;
                case ScreenControl.DrivingMode.WORKMODE:
                    currentCar.currentDriveMode = ScreenControl.DrivingMode.DRIVEMODE;
                    break;
            }
            MainController.instance.GetController<GUIController>().showScreen(currentCar.carType, currentCar.currentDriveMode);
        }

        public void CarsBeheivor()
        {
            CraneController craneController = currentCar.GetComponent<CraneController>();
        }
        #endregion

        #region methods for all items
        /// <summary>
        /// Linear search returning the first car whose type equals the argument, or null when none
        /// matches.
        /// </summary>
        public Vehicle FindCarByType(CarType carType)
        {
            foreach (Vehicle car in cars)
            {
                if (car.carType.Equals(carType))
                {
                    return car;
                }
            }
            return null;
        }
        #endregion
    }

}
