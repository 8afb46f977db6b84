/*
 * Switches a vehicle attachment on and off and keeps the on-screen activate button in step with
 * how full the storage is. Activation reaches the object activator, vehicle controller, raycasters
 * and blades under a start transform. It drives VehicleController through virtualInputValue: 1 for
 * on, -1 for off and 0 for idle. CheckActivateButton acts only for the owner on the player's
 * current vehicle, and it switches the addon off when the storage fills. The empty virtual hooks
 * are left for subclasses.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

namespace Farming
{
    public class SomeOwner : MonoBehaviour
    {

        private ScreenControl _sc;

        /// <summary>
        /// Fetched from the GUI controller on first read and cached; later reads reuse it unless it
        /// has become null.
        /// </summary>
        protected ScreenControl sc
        {
            get
            {
                if (_sc == null)
                {
                    _sc = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;
                }
                return _sc;
            }
        }

        public List<Item> itemsToInteract;

        public Item currentItem;

        /// <summary>
        /// Static, so every owner shares these delegates.
        /// </summary>
        public static Action<ItemType, Item> attachItem;
        public static Action<ItemType, Item> deattachItem;

        public bool isAddonActive;

        public VehicleController movingParts;

        public bool isAlwaysActive;

        public virtual void Detach()
        {

        }

        public virtual void Attach()
        {

        }

        /// <summary>
        /// First item with the ForwardItem rule, or null if none has it.
        /// </summary>
        public virtual Item GetFirstItem()
        {
            return itemsToInteract.FirstOrDefault(x => x.itemRuleType == ItemRuleType.ForwardItem);
        }

        /// <summary>
        /// Leaves isAddonActive unchanged; only SwitchAddonState flips that flag.
        /// </summary>
        public virtual void AddonDeactivate()
        {
            Transform start = GetStartTransform();
            ItemObjectActivator oa = start.GetComponentInChildren<ItemObjectActivator>();
            if (oa)
            {
                oa.SetActive(false);
            }

            // Only the first VehicleController found under the start transform gets the value.
            if(start.GetComponentInChildren<VehicleController>() != null)
            {
                start.GetComponentInChildren<VehicleController>().virtualInputValue = -1;
            }

            RaycastsOwner ro = start.GetComponentInChildren<RaycastsOwner>();
            if (ro)
            {
                ro.SetActiveRaycasters(false);
            }

            if (movingParts != null)
            {
                movingParts.StopAllBlades();
                movingParts.virtualInputValue = -1;
            }
        }

        public virtual void AddonActivate()
        {
            Transform start = GetStartTransform();
            ItemObjectActivator oa = start.GetComponentInChildren<ItemObjectActivator>();
            if (oa)
            {
                oa.SetActive(true);
            }

            if (start.GetComponentInChildren<VehicleController>() != null)
            {
                start.GetComponentInChildren<VehicleController>().virtualInputValue = 1;
            }

            RaycastsOwner ro = start.GetComponentInChildren<RaycastsOwner>();
            if (ro)
            {
                ro.SetActiveRaycasters(true);
            }
            if (movingParts != null)
            {
                movingParts.StartAllBlades();
                movingParts.virtualInputValue = 1;
            }

        }

        /// <summary>
        /// If any parent has a MultiOwner, the search starts at the hierarchy root, so components
        /// on sibling parts are switched too.
        /// </summary>
        Transform GetStartTransform()
        {
            if (GetComponentInParent<MultiOwner>())
            {
                return transform.root;
            }
            return transform;
        }

        /// <summary>
        /// Both parameters are ignored. Input 0 makes VehicleController skip its automatic update,
        /// so the moving parts stop where they are.
        /// </summary>
        public void ResetMoving(string PartName, Transform part)
        {
            if (movingParts != null)
            {
                movingParts.virtualInputValue = 0;
            }
        }

        /// <summary>
        /// Acts only when the player's current vehicle carries this very owner.
        /// </summary>
        public virtual void CheckActivateButton()
        {
            if (MainController.instance.GetController<PlayerController>().currentCar != null
                && MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>().Equals(this))
            {
                // First case: the vehicle has its own raycaster and a harvester with storage, and
                // the button stays enabled while the storage has room.
                if (GetComponentInChildren<FieldRayCaster>())
                {
                    Harvester harvester = GetComponentInChildren<Harvester>();
                    
                    if (GetComponentInChildren<Harvester>())
                    {
                        ItemStorage storage = harvester.GetComponent<ItemStorage>();
                        if (storage)
                        {
                            sc.ShowActivateAddonButton();
                            sc.SetActivateButtonInteractable(storage.GetProductCount() != storage.maxProductCount || storage.isHaveNotFullProducts());
                            // Full means count equals max and no product is partly filled. For
                            // example, with max 10, count 10 and all products full, the button is
                            // disabled and the addon is switched off unless isAlwaysActive is set.
                            if (storage.GetProductCount() == storage.maxProductCount && !storage.isHaveNotFullProducts())
                            {
                                if (!isAlwaysActive)
                                    AddonDeactivate();
                                (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("Storage full");
                            }
                        }
                    }
                }

                // Second case: the attached item works the field. If it has no storage, the
                // vehicle's harvester storage decides as above, and a missing storage keeps the
                // button enabled. If it has storage, the button needs at least one product in it.
                if (currentItem && currentItem.GetComponentInChildren<FieldRayCaster>())
                {
                    sc.ShowActivateAddonButton();
                    ItemStorage storage = currentItem.GetComponent<ItemStorage>();

                    if (!storage)
                    {
                        
                        if (GetComponentInChildren<Harvester>())
                        {
                            storage = GetComponentInChildren<Harvester>().GetComponent<ItemStorage>();
                            sc.SetActivateButtonInteractable(!storage || storage.GetProductCount() != storage.maxProductCount || storage.isHaveNotFullProducts());
                            if (storage && storage.GetProductCount() == storage.maxProductCount && !storage.isHaveNotFullProducts())
                            {
                                if (!isAlwaysActive)
                                    AddonDeactivate();
                                (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("Storage full");
                            }
                        }
                    }
                    else
                        sc.SetActivateButtonInteractable(storage && currentItem.GetComponent<ItemStorage>().GetProductCount() > 0);
                }

            }
        }

        /// <summary>
        /// Flips the flag, applies the matching activation and returns the new state.
        /// </summary>
        public bool SwitchAddonState()
        {
            if (isAddonActive)
            {
                isAddonActive = false;
                AddonDeactivate();
            }
            else
            {
                isAddonActive = true;
                AddonActivate();
            }

            return isAddonActive;
        }

        public virtual void SetActiveZone(bool value)
        {

        }
    }
}
