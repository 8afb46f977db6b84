/*
 * Serializable description of a product type: sprites, sell and buy prices, prefab, fill visuals,
 * purchase counters, unlock rank and icons. GetBuyCost returns 0 in tutorial mode and the stored
 * buy cost otherwise. ProductAtStorage pairs a product type with a stored count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Product : SimpleSomeObjectData
{
    #region Fields/Properties Inspector
    public string name;
    public ProductType productType;
    public Sprite stylizedProductSprite;
    public Sprite stylizedProductTransparentSprite;
    public int sellCost;
    [SerializeField]
    private int buyCost;
    public GameObject prefab;

    [Header("For Fill Visualize")]
    public bool isFillAllPlace;
    public Material fillMaterial;

    [Header("Sell Info")]
    public bool isCanAutoSellAtMarketplace = false;

    [Header("Counter")]
    public int boughtAmount;
    public int maxBoughtAmount;
    public int openOnRank;
    public List<Sprite> possibleImages;

    [Header("Harvest and Use info")]
    public float consumption = 0.0045f;
    #endregion

    #region Get set info
    public int GetBuyCost()
    {
        if (Farming.MainController.instance.GetController<Farming.DataController>().mode == Farming.DataController.GameMode.TUTORIAL)
            return 0;

        return buyCost;
    }
    #endregion
}

[Serializable]
public class ProductAtStorage
{
    public ProductType productType;
    public int count;
    public bool isCanMultyStorage;
    public float percents = 1;
}
