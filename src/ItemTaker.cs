/*
 * Lets a trigger offer a look button and then open a trade screen between two groups of storages.
 * Entering a non-trigger collider that has an ItemStorage under its root records that collider and
 * this taker on the ScreenControl's SelectImportantCar and shows the button. Leaving clears
 * whichever of the two still match and hides the button. OpenTraidWindow, given the entered
 * collider, gathers the storages on this side and on the other side and passes them to the
 * BarnItemStorageUI on the ScreenSwitch screen.
 */
using System.Collections.Generic;
using System.Linq;
using Farming;
using UnityEngine;

public class ItemTaker : MonoBehaviour
{
    private List<ItemStorage> itemStorageInActiveUnit;
    private List<ItemStorage> itemStorageInPassiveUnit;

    private void OnTriggerEnter(Collider other)
    {
        // The storage search covers the whole hierarchy under other's root, so any collider in
        // such a hierarchy counts.
        if(other.transform.root.GetComponentInChildren<ItemStorage>() && !other.isTrigger)
        {
            var screen = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;
            var selectCar = screen.GetComponent<SelectImportantCar>();
            selectCar.currentEnteredObject = other;
            selectCar.currentItemTaker = this;
            screen.ShowLookButton();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only references that still point at this collider and this taker are cleared, so entries
        // recorded by other takers are kept; the button hides on every non-trigger exit.
        if (!other.isTrigger)
        {
            var screen = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;
            var selectCar = screen.GetComponent<SelectImportantCar>();
            if (selectCar != null && selectCar.currentEnteredObject != null &&
                selectCar.currentEnteredObject.Equals(other))
            {
                selectCar.currentEnteredObject = null;
            }

            if (selectCar != null && selectCar.currentItemTaker != null && selectCar.currentItemTaker.Equals(this))
            {
                selectCar.currentItemTaker = null;
            }

            screen.HideLookButton();
        }
    }

    /// <summary>
    /// Returns early when either side has no Vehicle, Player or Item owner. Otherwise this taker's
    /// storages become barnStorage and the other side's storages go in through SetData before the
    /// screen is shown.
    /// </summary>
    public void OpenTraidWindow(Collider other)
    {
        if (!other.isTrigger)
        {

            GetListStorages(this.transform, out itemStorageInActiveUnit);
            GetListStorages(other.transform, out itemStorageInPassiveUnit);

            if (itemStorageInActiveUnit == null || itemStorageInPassiveUnit == null)
                return;
            

            var ui = MainController.instance.GetController<GUIController>().FindScreen<ScreenSwitch>()
                .GetComponent<BarnItemStorageUI>();
            ui.barnStorage = itemStorageInActiveUnit;
            MainController.instance.GetController<GUIController>().FindScreen<ScreenSwitch>()
                .GetComponent<BarnItemStorageUI>().SetData(itemStorageInPassiveUnit);
            MainController.instance.GetController<GUIController>().showScreen<ScreenSwitch>();
        }
    }

    /// <summary>
    /// Chooses the owner by priority: a Vehicle above from, then a Player, then an Item. It returns
    /// every ItemStorage under that owner, or null when none of the three is found.
    /// </summary>
    void GetListStorages(Transform from, out List<ItemStorage> storages)
    {
        Vehicle car = from.GetComponentInParent<Vehicle>();
        Player player = from.GetComponentInParent<Player>();
        Item item = from.GetComponentInParent<Item>();

        if (car)
        {
            storages = car.GetComponentsInChildren<ItemStorage>().ToList();
            return;
        }

        if (player)
        {
            storages = player.GetComponentsInChildren<ItemStorage>().ToList();
            return;
        }

        if (player == null && car == null && item != null)
        {
            storages = item.GetComponentsInChildren<ItemStorage>().ToList();
            return;
        }

        storages = null;
        return;
    }


    T GetComponentInParentInVehicle<T>(Transform child) where T : Vehicle
    {
        Transform parent = child.transform.parent;

        if (parent != null)
        {
            if (parent.GetComponent<T>())
            {
                return parent.GetComponent<T>();
            }

            return GetComponentInParentInVehicle<T>(parent);
        }

        return null;
    }

    T GetComponentInParentInPlayer<T>(Transform child) where T : Player
    {
        Transform parent = child.transform.parent;

        if (parent != null)
        {
            if (parent.GetComponent<T>())
            {
                return parent.GetComponent<T>();
            }

            return GetComponentInParentInPlayer<T>(parent);
        }

        return null;
    }
}
