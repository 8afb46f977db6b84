/*
 * Shop for vehicles and equipment that puts each purchase on a parking place. SetBuyActions wires
 * every DillerShopItem's OnBuy to OnBuyItemActions and stores this shop on the item. A purchase
 * then plays the buy sound, instantiates the item's prefab and moves it to the first free parking
 * place. The bought object is announced through OnBuyVehicle or OnBuyVehicleItem, depending on
 * whether it carries a Vehicle or an Item component.
 */
using Farming;
using System;
using UnityEngine;

public class DillerShop : Shop
{
    #region Fields/Properties Inspector
    public ParkingPlace[] parkingPlaces;
    public Action<Vehicle> OnBuyVehicle;
    public Action<Item> OnBuyVehicleItem;
    #endregion

    #region Buy actions
    protected override void OnBuyItemActions(ShopItem item)
    {
        Debug.Log("onbuy");
        MainController.instance.GetController<AudioManager>().PlayBuySound();
        SpawnBoughtObject(item);
    }

    private void SpawnBoughtObject(ShopItem item)
    {
        ParkingPlace emptyPakingPlace = null;
        for (int i = 0; i < parkingPlaces.Length; i++)
        {
            if (parkingPlaces[i].isEmpty)
            {
                emptyPakingPlace = parkingPlaces[i];
                // The place is marked occupied right away instead of waiting for its trigger to
                // see the new object.
                parkingPlaces[i].isEmpty = false;
                break;
            }
        }
        // DillerShopItem.Buy checks for a free place before charging, so this branch normally
        // finds one.
        if (emptyPakingPlace != null)
        {
            DillerShopItem dillerShopItem = item as DillerShopItem;
            GameObject go = Instantiate(dillerShopItem.prefab);
            // Vehicle is checked before Item, so a prefab that carries both is reported only as a
            // vehicle.
            if (go.GetComponent<Vehicle>())
            {
                if (OnBuyVehicle != null)
                {
                    OnBuyVehicle(go.GetComponent<Vehicle>());
                }

                // If bought vehicle has car tank - restore bought vehicle tank
                if (go.GetComponentInChildren<GasTank>())
                {
                    go.GetComponentInChildren<GasTank>().RestoreFullTank();
                }
            }
            else if (go.GetComponent<Item>())
            {
                if (OnBuyVehicleItem != null)
                {
                    OnBuyVehicleItem(go.GetComponent<Item>());
                }
            }
            emptyPakingPlace.AddObjectToParking(go.transform);
        }
    }
    #endregion

    #region Action init
    protected override void SetBuyActions()
    {
        for (int i = 0; i < shopCategoryDatas.Length; i++)
        {
            ShopItem[] items;
            shopCategoryDatas[i].GetShopItems(out items);
            for (int j = 0; j < items.Length; j++)
            {
                // Every item in these categories is expected to be a DillerShopItem; the as-cast
                // leaves null otherwise.
                DillerShopItem dillerShopItem = items[j] as DillerShopItem;
                dillerShopItem.OnBuy += OnBuyItemActions;
                dillerShopItem.shop = this;
            }
        }
    }
    #endregion

    #region Getting info
    public bool isHaveEmptyParkingPlace()
    {
        for (int i = 0; i < parkingPlaces.Length; i++)
        {
            if (parkingPlaces[i].isEmpty)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
