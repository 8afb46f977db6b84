/*
 * Vehicle or equipment offer with its own cost, sprite, name and prefab. Buy applies the reward
 * discount and refuses when the owning shop has no free parking place. Otherwise it charges gold
 * through GoldController. On success it logs an analytics event in free play, then raises the base
 * buy events, which make DillerShop spawn the prefab.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

using VALRABEX.Plugins.Rewards;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class DillerShopItem : ShopItem
{
    #region Fields/Properties Inspector
    [HideInInspector]
    public DillerShop shop; // Сохраняем из какого магазина этот предмет, для того чтоб знать где заспавнить его (в каком гараже).
    public Sprite itemSprite;
    public int cost;
    public string itemName;
    public GameObject prefab;
    #endregion

    #region Singleton
    /// <summary>
    /// Resolved on first read and then cached for all items; the setter can replace it.
    /// </summary>
    private static GoldController _moneyController;
    public static GoldController MoneyController
    {
        get
        {
            if (_moneyController == null)
            {
                _moneyController = MainController.instance.GetController<GoldController>();
            }
            return _moneyController;
        }
        set
        {
            _moneyController = value;
        }
    }
    #endregion

    #region Buy / Sell
    public override void Buy()
    {
        int buyCost = RewardSpinUIHandler.Instance.GetCostWithDiscount(cost);
        if (shop.isHaveEmptyParkingPlace())
        {
            MoneyController.TryBuy(buyCost, () =>
            {
                if (DataController.Instance.mode == DataController.GameMode.FREEPLAY)
                {
                    string eventName = "buy vehicle or equipment";
                    Dictionary<string, object> eventParameters = new Dictionary<string, object>();
                    eventParameters.Add("object name", itemName);
                    // The analytics event records the undiscounted cost, not the amount actually
                    // charged.
                    eventParameters.Add("object cost", cost);

                    Analytics.CustomEvent(eventName, eventParameters);
                }
                // OnBuy is raised only inside the success callback, so the shop spawns the object
                // only after payment.
                base.Buy();
            },
            () =>
            {

            });
        }
    } 

    public override void Sell()
    {
        // Refunds the undiscounted cost and does not raise the static OnSell event.
        MoneyController.AddGold(cost);
    }
    #endregion
}
