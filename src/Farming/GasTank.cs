/*
 * Tracks a vehicle's fuel, drains it while the player drives that vehicle, and stores the level in
 * PlayerPrefs under prefsKey. VehicleEvents enter and leave events start and stop the drain
 * coroutine. Update locks the car controller whenever the tank reads empty. The level is mirrored
 * as a Gasoline percentage in an ItemStorage on the same object. In FREEPLAY the saved value is
 * loaded on every car entry, and a tank with no saved value starts full.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Farming
{
    public class GasTank : MonoBehaviour
    {
        [Header("Gas setup")]
        public float maxAmount;
        public float _currentAmount;

        public float drainValue;
        public float drainInterval;

        RCCCarControllerV2 rcc2;

        [Header("Save options")]
        public string prefsKey;
        public bool isInfinityFuel;

        bool playerInCar;

        Vehicle thisCar;

        /// <summary>
        /// Every write is clamped to the range 0 to maxAmount. With maxAmount 100, writing 120
        /// stores 100 and writing -5 stores 0.
        /// </summary>
        public float currentAmount {
            get {

                return _currentAmount;
            }

            set {   
                
                _currentAmount = value;

                if (_currentAmount < 0)
                {
                    _currentAmount = 0;
                }

                if (_currentAmount > maxAmount)
                {
                    _currentAmount = maxAmount;
                }
            }
        }
        [ContextMenu ("Clear prefs")]
		public void ClearPrefs()
		{
			PlayerPrefs.DeleteKey (prefsKey);
		}

        /// <summary>
        /// A static event, so every subscriber hears restores from every tank.
        /// </summary>
        public static Action OnGasTankRestore;

        void Update()
        {
            if (playerInCar)
            {                
                // The clamp makes 0 reachable exactly. While the tank stays empty, control stays
                // off and the gasoline product removal is tried again every frame.
                if (currentAmount == 0)
                {
                    rcc2.canControl = false;
                    RemoveGasoilProduct();
                }
                else
                {
                    rcc2.canControl = true;
                }
            }
        }

        private void Awake()
        {  
            rcc2 = GetComponentInParent<RCCCarControllerV2>();     
            thisCar = GetComponentInParent<Vehicle>();
        }


        private void OnEnable()
        {
            VehicleEvents.EnterCar += startDrainFuel;
            VehicleEvents.LeaveCar += stopDrainFuel;
        }

        private void OnDisable()
        {
            VehicleEvents.EnterCar -= startDrainFuel;
            VehicleEvents.LeaveCar -= stopDrainFuel;
        }

		private void OnDestroy()
		{
            // Saves only when a value was already stored, so a tank that was never saved does not
            // create a key when it is destroyed.
            if (PlayerPrefs.HasKey(prefsKey))
            {
                Save();
            }
		}			
	
		[ContextMenu ("Restore Full Tank")]
		public void RestoreFullTank() 
		{
            currentAmount = maxAmount;
            // Passes 1 because the storage tracks fuel as a fraction of a full tank.
            AddGasoilProduct(1f);
			Save ();
            if (OnGasTankRestore != null)
            { 
                OnGasTankRestore();
            }
		}

        public void RestoreTankInProcentage(float procent)
        {            
            // procent is a fraction, not a percentage. With maxAmount 100, 0.25 adds 25, and the
            // setter caps the result at 100.
            currentAmount += maxAmount * procent;
            Save();
            if (OnGasTankRestore != null)
            {
                OnGasTankRestore();
            }
        }

        public void startDrainFuel(Vehicle car)
        {
            // Runs for every tank on any car entry, before the check below, so in FREEPLAY all
            // tanks reload from prefs.
            if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
            {
                Load();
            }
            if (car.Equals(thisCar))
            {
                playerInCar = true;
                if (!isInfinityFuel)
                {                
                    StartCoroutine(cr_drain_fuel());
                }
            }
        }

        public void stopDrainFuel(Vehicle car)
        {
            if (car.Equals(thisCar))
            {
                playerInCar = false;                
                // Stops every coroutine on this component, not only the drain.
                StopAllCoroutines();
            }
           
            // Runs for any car leaving, not only this one.
            Save();
        }

        IEnumerator cr_drain_fuel()
        {
            while (playerInCar)
            {
                // The level drops by drainValue once each drainInterval. With 100 units,
                // drainValue 1 and drainInterval 2, a full tank lasts 200 s of driving.
                yield return new WaitForSeconds(drainInterval);

                currentAmount -= drainValue;
                SetGasoilPercentsValue();
            }
        }

        public void Save()
        {
            PlayerPrefs.SetFloat(prefsKey, currentAmount);
        }

        public void Load()
        {
            if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
            {
                if (PlayerPrefs.HasKey(prefsKey))
                {
                    currentAmount = PlayerPrefs.GetFloat(prefsKey);
                    AddGasoilProduct(currentAmount/maxAmount);
                }
                else
                {
                    // With no saved value, the tank is filled, and RestoreFullTank writes the key.
                    RestoreFullTank();
                }
            }
            else if (isInfinityFuel)
            {
                // Outside FREEPLAY, only infinite-fuel tanks are filled. The others keep their
                // current amount.
                currentAmount = maxAmount;
            }
        }

        private ItemStorage gasItemStorage;

        private void AddGasoilProduct(float value)
        {
            CheckGasItemStorage();

            if (gasItemStorage)
            {
                // Updates an existing Gasoline entry in place. Otherwise it adds a new entry
                // holding the fraction.
                if (gasItemStorage.GetProductCountByType(ProductType.Gasoline) > 0)
                    gasItemStorage.SetPetcents(ProductType.Gasoline, value);
                else
                    gasItemStorage.AddProduct(ProductType.Gasoline, value);
            }
        }
        
        public void RemoveGasoilProduct()
        {
            CheckGasItemStorage();

            if (gasItemStorage && (gasItemStorage.GetProductCount() > 0))
            {                
                gasItemStorage.RemoveProductByType(ProductType.Gasoline);
            }
        }

        private void CheckGasItemStorage()
        {
            if (!gasItemStorage)
            {
                gasItemStorage = GetComponent<ItemStorage>();
            }
        }

        private void SetGasoilPercentsValue()
        {
            CheckGasItemStorage();

            if (gasItemStorage && (gasItemStorage.GetProductCount() > 0))
            {
                gasItemStorage.SetPetcents(ProductType.Gasoline, GetCurFilling());                
            }
        }

        public float GetCurFilling()
        {
            // Returns a fraction from 0 to 1. If maxAmount is 0, float division gives NaN or
            // infinity instead of throwing.
            return currentAmount/maxAmount;
        }

        private float GetFuelFilling()
        {
            return (GetCurFilling() * 100);
        }

        public string GetFuelFillingString()
        {
            return StringParser.GetPercentString(GetFuelFilling());            
        }

        public string GetFuelFillingString(int stringLength)
        {            
            return StringParser.GetPercentString(stringLength, GetFuelFilling());
        }
    }
}
