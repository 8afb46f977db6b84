/*
 * Named category whose items are all the ShopItem components under a container object; with no
 * container it yields an empty array.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopCategoryData
{
    #region Fields/Properties Inspector
    public string categoryName;
    public GameObject itemsDataContainer;
    #endregion

    public void GetShopItems(out ShopItem[] items)
    {
        if (itemsDataContainer)
        {
            items = itemsDataContainer.GetComponentsInChildren<ShopItem>();
        }
        else
        {
            items = new ShopItem[0];
        }
    }
}
