/*
 * Returns the Inspector-set ResoursesShopCategoryData array as the shop's categories, through
 * array covariance.
 */
using UnityEngine;

public class ResoursesShopData : ShopData
{
    #region Fields/Properties Inspector
    public ResoursesShopCategoryData[] data;
    #endregion

    #region Get data

    public override void GetData(out ShopCategoryData[] data)
    {
        data = this.data;
    }
    #endregion
}
