/*
 * Lists the items of one category in a scrollable container, using a pool of prefab instances.
 * ShowShopUI takes the first category of the array, builds the pool once if it is empty, fills it,
 * and then raises OnSetShopCategoryData. FillData and Refresh reuse the stored category, so they
 * need an earlier ShowShopUI call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DetailShopUI : ShopUI
{
    #region Fields/Properties Inspector
    [SerializeField]
    private GameObject shopItemUIElementPrefab;
    [SerializeField]
    private int elementsCount = 7;
    [SerializeField]
    private List<ShopItemUIElement> elements = new List<ShopItemUIElement>();
    private ShopCategoryData shopCategoryData;
    public ScrollViewScalable detailShopScrollViewScalable;
    public RectTransform contentContainer;

    public Action<ShopCategoryData> OnSetShopCategoryData;
    #endregion

    #region Common actions
    private void CreateElements()
    {
        for (int i = 0; i < elementsCount; i++)
        {
            GameObject gameObject = Instantiate(shopItemUIElementPrefab, contentContainer);
            elements.Add(gameObject.GetComponent<ShopItemUIElement>());
        }
    } 
    #endregion

    #region Show and fill UI
    public override void ShowShopUI(ShopCategoryData[] shopCategoryDatas)
    {
        base.ShowShopUI(shopCategoryDatas);

        // Only the first category is used; ManyCategorysShopUI passes a one-element array.
        shopCategoryData = shopCategoryDatas[0];

        // The pool is built on the first show only and then reused, so elementsCount is read once.
        if (elements.Count == 0)
        {
            CreateElements();
        }

        FillData();

        if (OnSetShopCategoryData != null)
        {
            OnSetShopCategoryData(shopCategoryData);
        }
    }

    public void FillData()
    {
        ShopItem[] items;
        shopCategoryData.GetShopItems(out items);

        SetContainerParameters(items.Length);

        // With 7 elements and 4 items, elements 0–3 are filled and 4–6 are hidden; with 9 items,
        // the last two items have no element.
        for (int i = 0; i < elements.Count; i++)
        {
            if (i < items.Length)
            {
                elements[i].gameObject.SetActive(true);
                elements[i].Fill(items[i]);
            }
            else
            {
                elements[i].gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Sprcific action
    private void SetContainerParameters(int activeElementsCount)
    {
        detailShopScrollViewScalable.SetContainerParameters(activeElementsCount);
    }
    #endregion

    #region UI Actions
    public override void ShowScreen()
    {
        base.ShowScreen();
    }

    public override void Refresh()
    {
        FillData();
    } 
    #endregion
}
