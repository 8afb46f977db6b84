/*
 * Base purchasable item that only raises events. Buy raises the item's own OnBuy, then the static
 * OnBuyStatic; Replace and Sell raise static events shared by all items.
 */
using System;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    #region Events
    /// <summary>
    /// Per-instance, so each shop subscribes item by item.
    /// </summary>
    public Action<ShopItem> OnBuy;
    public static Action<ShopItem> OnBuyStatic;
    public static Action<ShopItem> OnReplace;
    public static Action<ShopItem> OnSell;
    #endregion

    #region Methods
    public virtual void Buy()
    {
        if (OnBuy != null)
        {
            OnBuy(this);
        }
        if (OnBuyStatic != null)
        {
            OnBuyStatic(this);
        }
    }

    public virtual void Replace()
    {
        if (OnReplace != null)
        {
            OnReplace(this);
        }
    }

    public virtual void Sell()
    {
        if (OnSell != null)
        {
            OnSell(this);
        }
    }
    #endregion
}
