/*
 * Base shop. In Awake it subscribes to its entry zone, loads its category array from ShopData, and
 * hooks every item's OnBuy to OnBuyItemActions. Entering the zone shows the shop UI with those
 * categories. Subclasses override SetBuyActions and OnBuyItemActions.
 */
using UnityEngine;
using Farming;

public class Shop : MonoBehaviour
{
    #region Fields/Properties Inspector
    [SerializeField]
    private ShopUI shopUI;
    [SerializeField]
    protected EnterZone shopEnterZone;
    [SerializeField]
    protected ShopData shopData;
    protected ShopCategoryData[] shopCategoryDatas;
    #endregion

    #region Actions init
    protected new void Awake()
    {
        shopEnterZone.OnPlayerEnter += EnterToShop;

        // Categories have to be loaded before SetBuyActions, which iterates them.
        shopData.GetData(out shopCategoryDatas);

        SetBuyActions();
    }

    protected virtual void SetBuyActions()
    {
        for (int i = 0; i < shopCategoryDatas.Length; i++)
        {
            ShopItem[] items;
            shopCategoryDatas[i].GetShopItems(out items);
            for (int j = 0; j < items.Length; j++)
            {
                    items[j].OnBuy += OnBuyItemActions;
                }
            }
        }
    #endregion

    #region Actions
    private void EnterToShop()
    {
        shopUI.ShowShopUI(shopCategoryDatas);
    }

    protected virtual void OnBuyItemActions(ShopItem item)
    {
        Debug.Log("Shop/OnBuyItemActions");
    }
    #endregion
}
