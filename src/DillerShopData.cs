/*
 * Returns the Inspector-set DillerShopCategoryData array as the shop's ShopCategoryData array,
 * through array covariance.
 */
using UnityEngine;

public class DillerShopData : ShopData
{
    #region Fields/Properties Inspector
    public DillerShopCategoryData[] data;
    #endregion

    #region Get data
    public override void GetData(out ShopCategoryData[] data)
    {
        data = this.data;
    }
    #endregion
}
