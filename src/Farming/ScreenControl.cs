/*
 * Drives the in-vehicle HUD: each Show/Hide pair turns one inspector-assigned button or label on
 * or off, and first checks that reference for null, so an unassigned element is skipped. The
 * ItemType overloads write the item's display name into the button's AttachDeacttachButton label
 * before showing it. While the component is enabled, it listens to VehicleEvents.EnterCar and
 * hides the look button each time a car is entered. HideEverything resets the button set in one
 * call and leaves the fuel text and the employee widgets as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Farming
{
    public class ScreenControl : Screen
    {
        public enum DrivingMode { DRIVEMODE, WORKMODE }
        public CarType type;
        public VehicleControl control;
        public DrivingMode ScreenMode;

        [Header("Buttons")]
        public Button enterButton;
        public Button exitButton;
        public Button pickUpButton;
        public Button throwButton;
        public Button activateAddon;
        public Button lookButton;

        [Header("CarAddons")]
        public Button addTrailer;
        public Button removeTrailer;
        public Button upload;

        [Header("FuelLevel")]
        public Text fuelLevelText;

        [Header("ButtonEmployee")]
        public Button EmployeeButton;
        public Text employeeCostText;
        public Text employeeActionText;

        [Header("Refill Fuel")]
        public Button refillButton;
        public Button toInventoryButton;

        /// <summary>
        /// Changes only whether the employee button is visible; its cost and action labels are set
        /// through the two setters below.
        /// </summary>
        public void ShowEmployeeButton(bool isActive)
        {
            if (EmployeeButton != null)
            {
                EmployeeButton.gameObject.SetActive(isActive);
            }
        }

        public void SetEmployeeCostText(string costString)
        {
            if (employeeCostText != null)
            {
                employeeCostText.text = costString;
            }
        }

        public void SetEmployeeActionText(string actionText)
        {
            if (employeeActionText != null)
            {
                employeeActionText.text = actionText;
            }
        }

        public void ShowEnterButton()
        {
            if (enterButton != null)
            {
                enterButton.gameObject.SetActive(true);
            }
        }

        public void HideEnterButton()
        {
            if (enterButton != null)
            {
                enterButton.gameObject.SetActive(false);
            }
        }

        public void ShowExitButton()
        {
            if (exitButton != null)
            {
                exitButton.gameObject.SetActive(true);
            }
        }

        public void HideExitButton()
        {
            if (exitButton != null)
            {
                exitButton.gameObject.SetActive(false);
            }
        }

        public void ShowPickUpButton()
        {
            if (pickUpButton != null)
            {
                pickUpButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Sets the label, then shows the button. Unlike the parameterless overload, the label step
        /// has no null check, so pickUpButton must be assigned and must carry an
        /// AttachDeacttachButton component.
        /// </summary>
        public void ShowPickUpButton(ItemType itemType)
        {
            SetTextAtAttachDeattachButton(pickUpButton, itemType);
            ShowPickUpButton();
        }

        /// <summary>
        /// Looks up the item's data record in VehiclesAndEquipmentData.instance and passes its name
        /// to the button's AttachDeacttachButton. All four ItemType overloads use this method, and
        /// it throws if the button is null or lacks that component.
        /// </summary>
        void SetTextAtAttachDeattachButton(Button button, ItemType itemType)
        {
            button.GetComponent<AttachDeacttachButton>().SetObjectInfoText(VehiclesAndEquipmentData.instance.GetSomeObjectData(itemType).name);
        }

        public void HidePickUpButton()
        {
            if (pickUpButton != null)
            {
                pickUpButton.gameObject.SetActive(false);
            }
        }

        public void ShowThrowButton()
        {
            if (throwButton != null)
            {
                throwButton.gameObject.SetActive(true);
            }
        }

        public void ShowThrowButton(ItemType itemType)
        {
            SetTextAtAttachDeattachButton(throwButton, itemType);
            ShowThrowButton();
        }

        public void HideThrowButton()
        {
            if (throwButton != null)
            {
                throwButton.gameObject.SetActive(false);
            }
        }

        public void ShowAddTrailerButton()
        {
            if (addTrailer != null)
            {
                addTrailer.gameObject.SetActive(true);
            }
        }

        public void ShowAddTrailerButton(ItemType itemType)
        {
            SetTextAtAttachDeattachButton(addTrailer, itemType);
            ShowAddTrailerButton();
        }

        public void HideAddTrailerButton()
        {
            if (addTrailer != null)
            {
                addTrailer.gameObject.SetActive(false);
            }
        }

        public void ShowRemoveTrailerButton()
        {
            if (removeTrailer != null)
            {
                removeTrailer.gameObject.SetActive(true);
            }
        }

        public void ShowRemoveTrailerButton(ItemType itemType)
        {
            SetTextAtAttachDeattachButton(removeTrailer, itemType);
            ShowRemoveTrailerButton();
        }

        public void HideRemoveTrailerButton()
        {
            if (removeTrailer != null)
            {
                removeTrailer.gameObject.SetActive(false);
            }
        }

        public void ShowActivateAddonButton()
        {
            if (activateAddon != null)
            {
                activateAddon.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Changes only whether the addon button reacts to clicks; ShowActivateAddonButton and
        /// HideActivateAdoonButton control whether it is visible.
        /// </summary>
        public void SetActivateButtonInteractable(bool value)
        {
            if (activateAddon != null)
            {
                activateAddon.interactable = value;
            }
        }

        public void HideActivateAdoonButton()
        {
            if (activateAddon != null)
            {
                activateAddon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each call adds one more listener, and only HideUploadButton removes them. So two Show
        /// calls with no Hide between them make one click run the callback twice.
        /// </summary>
        public void ShowUploadButton(Action OnUploadButtonClick)
        {
            if (upload != null)
            {
                upload.gameObject.SetActive(true);
                // The lambda captures the callback it was given, so a null OnUploadButtonClick
                // only fails when the button is clicked.
                upload.onClick.AddListener(() => 
                {
                    OnUploadButtonClick.Invoke();
                });
            }
        }

        public void HideUploadButton()
        {
            if (upload != null)
            {
                upload.gameObject.SetActive(false);
                // RemoveAllListeners clears only listeners added from code, such as the one from
                // ShowUploadButton; listeners set up in the inspector stay.
                upload.onClick.RemoveAllListeners();
            }
        }

        public void ShowLookButton()
        {
            if (lookButton != null)
            {
                lookButton.gameObject.SetActive(true);
            }
        }

        public void HideLookButton()
        {
            if (lookButton != null)
            {
                lookButton.gameObject.SetActive(false);
            }
        }

        public void ShowFuelLevel()
        {
            if (fuelLevelText != null)
            {
                fuelLevelText.gameObject.SetActive(true);
            }
        }

        public void HideFuelLevel()
        {
            if (fuelLevelText != null)
            {
                fuelLevelText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Uses the caller's string as it is, with no formatting or range check: passing "42" shows
        /// "Fuel: 42 %".
        /// </summary>
        public void ChangeFuelLevel(string level)
        {
            if (fuelLevelText != null)
            {
                fuelLevelText.text = "Fuel: " + level + " %";
            }
        }

        public void ShowRefillFuelButton()
        {
            if (refillButton != null)
            {
                refillButton.gameObject.SetActive(true);
            }
        }

        public void HideRefillFuelButton()
        {
            if (refillButton != null)
            {
                refillButton.gameObject.SetActive(false);
            }
        }

        public void ShowToInventoryButton()
        {
            if (toInventoryButton != null)
            {
                toInventoryButton.gameObject.SetActive(true);
            }
        }

        public void HideToInventoryButton()
        {
            if (toInventoryButton != null)
            {
                toInventoryButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Subscribes to the static EnterCar event only while enabled. OnDisable removes the same
        /// handler, so a disabled or destroyed screen is no longer called.
        /// </summary>
        void OnEnable()
        {
            VehicleEvents.EnterCar += OnEnterCar;
        }

        void OnDisable()
        {
            VehicleEvents.EnterCar -= OnEnterCar;
        }

        /// <summary>
        /// Ignores which vehicle was entered and only hides the look button.
        /// </summary>
        private void OnEnterCar(Vehicle vehicle)
        {
            HideLookButton();
        }

        /// <summary>
        /// Calls each Hide method in turn. Through HideUploadButton, this also clears the upload
        /// button's code-added listeners. The fuel label, the employee button and its texts are
        /// left untouched.
        /// </summary>
        public void HideEverything()
        {
            HideEnterButton();
            HideExitButton();
            HidePickUpButton();
            HideThrowButton();
            HideAddTrailerButton();
            HideRemoveTrailerButton();
            HideActivateAdoonButton();
            HideUploadButton();
            HideLookButton();
            HideToInventoryButton();
            HideRefillFuelButton();
        }
    }
}
