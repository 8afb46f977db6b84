/*
 * Entry zone that first runs the base player-entry handling. It then gathers the item storages of
 * the car the player drives, falling back to those on the walking player, and passes them to
 * OnItemStorageEnter when any exist.
 */
using Farming;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ResoursesShopEnterZone : EnterZone
{
    #region Fields/Properties Inspector
    public Action<List<ItemStorage>> OnItemStorageEnter;
    #endregion

    #region Actions when player enter zone
    protected override void OnTriggerEnter(Collider other)
    {
        // Delegates to the virtual OnTriggerActions, which holds the entry logic.
        OnTriggerActions(other);
    }

    protected virtual void OnTriggerActions(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            base.OnTriggerEnter(other);
            List<ItemStorage> itemStorages = new List<ItemStorage>();
            if (MainController.instance.GetController<PlayerController>().currentCar)
            {
                itemStorages = MainController.instance.GetController<PlayerController>().currentCar.GetComponentsInChildren<ItemStorage>().ToList();
            }
            // A car without storages also falls back to the walking player's storages.
            if (itemStorages.Count == 0)
            {
                itemStorages = MainController.instance.GetController<PlayerController>().player_walking.GetComponentsInChildren<ItemStorage>().ToList();
            }
            // When no storage is found anywhere, OnItemStorageEnter is not raised.
            if (itemStorages.Count > 0)
            {
                if (OnItemStorageEnter != null)
                {
                    OnItemStorageEnter(itemStorages);
                }
            }
        }
    }
    #endregion
}
