/*
 * Category data that adds a DillerShopCategory value and a sprite for its tile.
 */
using System;
using UnityEngine;

[Serializable]
public class DillerShopCategoryData : ShopCategoryData
{
    public DillerShopCategory category;
    public Sprite categorySprite;
}
