/*
 * Button handlers for the player's current vehicle: attaching and detaching items and trailers,
 * switching an addon, forwarding refill and inventory clicks to subscribers, and opening a trade
 * window for the collider the player has entered. Each handler looks up the current car through
 * MainController's PlayerController at the moment it is called, so nothing about the car is
 * cached. While the component is enabled, a coroutine refreshes the fuel readout on the
 * ScreenControl of the same GameObject every 0.05 seconds, and hides the readout for tanks with
 * infinite fuel. Setting currentEnteredObject shows or hides the look button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class SelectImportantCar : MonoBehaviour
    {
        /// <summary>
        /// On the refill click.
        /// </summary>
        public Action onRefillClick;
        /// <summary>
        /// On the inventory click.
        /// </summary>
        public Action onToInventoryClick;

        /// <summary>
        /// Backing field for currentEnteredObject. Assign through the property so the look button
        /// stays in step with it.
        /// </summary>
        private Collider _currenEnteredObject;
        /// <summary>
        /// The current item taker.
        /// </summary>
        public ItemTaker currentItemTaker;

        /// <summary>
        /// Kept so OnDisable can stop the polling loop; every enable starts a fresh one.
        /// </summary>
        private Coroutine fuelLevelRoutine;

        private void OnEnable()
        {
            this.fuelLevelRoutine = StartCoroutine (this.cr_UpdateFuelLevel ());
        }

        private void OnDisable()
        {
            if (this.fuelLevelRoutine != null)
            {
                StopCoroutine (this.fuelLevelRoutine);
                this.fuelLevelRoutine = null;
            }
        }

        public void ShowPickUp ()
        {
            PlayerController playerController = MainController.instance.GetController<PlayerController> ();
            // Acts on the first ItemOwner found under the current car.
            playerController.currentCar.GetComponentInChildren<ItemOwner> ().Attach ();
        }
        public void ShowThrow ()
        {
            PlayerController playerController = MainController.instance.GetController<PlayerController> ();
            SomeOwner someOwner = playerController.currentCar.GetComponent<SomeOwner> ();
            // An active addon is switched off through ActivateDeactivateAddon before the item is
            // detached, which also updates its button label.
            if (someOwner != null && someOwner.isAddonActive) ActivateDeactivateAddon ();
            playerController.currentCar.GetComponentInChildren<ItemOwner> ().Detach ();
        }

        public void ShowAddTrailer ()
        {
            PlayerController playerController = MainController.instance.GetController<PlayerController> ();
            playerController.currentCar.GetComponentInChildren<TrailerOwner> ().Attach ();
        }

        public void ShowRemoveTrailer ()
        {
            PlayerController playerController = MainController.instance.GetController<PlayerController> ();
            playerController.currentCar.GetComponentInChildren<TrailerOwner> ().Detach ();
            // After the trailer is removed, the employee button is hidden if the control screen
            // can be found.
            ScreenControl screenControl = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;
            if (screenControl != null)
            {
                screenControl.ShowEmployeeButton(false);
            }
        }

        /// <summary>
        /// Only raises the event; it does nothing when there are no subscribers.
        /// </summary>
        public void RefillButtonClick ()
        {
            this.onRefillClick?.Invoke ();
        }

        public void ToInventoryButtonClick ()
        {
            this.onToInventoryClick?.Invoke ();
        }

        public Collider currentEnteredObject
        {
            get => _currenEnteredObject;
            set { 
                // A null collider hides the look button and any other value shows it.
                _currenEnteredObject = value;
                if (value == null)
                {
                    (MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl).HideLookButton();
                }
                else
                {
                    (MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl).ShowLookButton();
                }
            }
        }

        public void OpenTraidWindow()
        {
            // Hands the collider the player is currently inside to the item taker's trade window.
            this.currentItemTaker.OpenTraidWindow(this.currentEnteredObject);
        }

        public void ActivateDeactivateAddon()
        {
            SomeOwner someOwner = MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>();
            // If the car has no SomeOwner, isActive stays false, so the label reads "Activate" and
            // the employee button is hidden.
            bool isActive = false;
            if(someOwner != null)
            {
                // SwitchAddonState returns the addon's new state, and the button label below
                // follows it.
                isActive = someOwner.SwitchAddonState();
            }
            // The label is the Text on the first child of the activateAddon button.
            Text text = (MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl).activateAddon.transform.GetChild(0).GetComponent<Text>();
            if (isActive)
            {
                text.text = "Deactivate";
            }
            else { GetComponent<ScreenControl>().ShowEmployeeButton(false);
                text.text = "Activate";
            }
        }

        public IEnumerator cr_UpdateFuelLevel ()
        {
            // The readout is shown before the first wait.
            GetComponent<ScreenControl>().ShowFuelLevel();
            while (true)
            {
                // Waits 0.05 seconds before each refresh, which gives about 20 updates a second.
                yield return new WaitForSeconds(0.05f);
                Vehicle curentCar = MainController.instance.GetController<PlayerController>().currentCar;

                // Frames with no current car leave the readout as it was.
                if (curentCar != null)
				{
					GasTank gasTank = curentCar.GetComponentInChildren<GasTank>();
					GetComponent<ScreenControl>().ChangeFuelLevel(gasTank.GetFuelFillingString(4));
					// Visibility is set again on every tick, so switching to a car with infinite
					// fuel hides the readout on the next refresh.
					if (gasTank.isInfinityFuel)
					{
						GetComponent<ScreenControl>().HideFuelLevel();
					}
					else GetComponent<ScreenControl>().ShowFuelLevel();
				}
			}
		}
	}
}
