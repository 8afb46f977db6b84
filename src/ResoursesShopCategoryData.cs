/*
 * Category data that adds a ResoursesShopCategory value and a sprite for its tile.
 */
using System;
using UnityEngine;

[Serializable]
public class ResoursesShopCategoryData : ShopCategoryData
{
    #region Fields/Properties Inspector
    public ResoursesShopCategory category;
    public Sprite categorySprite;
    #endregion
}
