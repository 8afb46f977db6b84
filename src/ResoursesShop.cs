/*
 * Shop whose entry zone is expected to be a ResoursesShopEnterZone. When the player enters, it
 * opens the item storage UI with the storages that were found.
 */
using UnityEngine;

public class ResoursesShop : Shop
{
    #region Fields/Properties Inspector
    [SerializeField]
    private ItemStorageUI storageUI;
    #endregion

    #region Actions init
    new private void Awake()
    {
        base.Awake();
        ResoursesShopEnterZone shopEnterZone = this.shopEnterZone as ResoursesShopEnterZone;
        shopEnterZone.OnItemStorageEnter += storageUI.Show;
    } 
    #endregion
}
