/*
 * Shows a DillerShopItem in a shop slot: its sprite, discounted cost and upper-cased name, plus
 * icons and horse power taken from the prefab's PlayerObject data. Refresh enables the buy button
 * only when gold covers the discounted cost. CheckAvailability then disables it under a rank lock,
 * so the rank check has to run after the gold check.
 */
using UnityEngine;
using UnityEngine.UI;
using Farming;
using System;

public class DillerShopItemUIElement : ShopItemUIElement
{
    #region Fields/Properties Inspector
    [Header("DillerShopItemUIElement")]
    public Image itemImage;
    public Text costText;
    public Text titleText;
    public Text horsePowerText;

    [Header("Lock")]
    public Button lockImage;
    #endregion

    #region Set data
    public override void Fill(ShopItem item)
    {
        base.Fill(item);
        DillerShopItem dillerShopItem = (item as DillerShopItem);
        itemImage.sprite = dillerShopItem.itemSprite;
        // Shows the price after the current reward discount, the same amount that
        // DillerShopItem.Buy charges.
        costText.text = VALRABEX.Plugins.Rewards.RewardSpinUIHandler.Instance.GetCostWithDiscount(dillerShopItem.cost).ToString();
        titleText.text = dillerShopItem.itemName.ToUpper();

        SomeObjectData soData = VehiclesAndEquipmentData.instance.GetSomeObjectData(dillerShopItem.prefab.GetComponent<PlayerObject>());
        SetIcons(soData.possibleImages);
        SetHPText(horsePowerText, soData.horsePower);

        // Fill ends with Refresh so that a new slot shows the current gold and rank state at once.
        Refresh();
    }

    public void Refresh()
    {
        DillerShopItem dillerShopItem = (curItem as DillerShopItem);
        // With a discounted cost of 450, the button is enabled at 500 gold and disabled at 449.
        buyButton.interactable = MainController.instance.GetController<GoldController>().gold >= VALRABEX.Plugins.Rewards.RewardSpinUIHandler.Instance.GetCostWithDiscount(dillerShopItem.cost);
        CheckAvailability();
    } 

    public void CheckAvailability()
    {
        DillerShopItem dillerShopItem = (curItem as DillerShopItem);
        RankController rc = MainController.instance.GetController<RankController>();

        SomeObjectData soData = VehiclesAndEquipmentData.instance.GetSomeObjectData(dillerShopItem.prefab.GetComponent<PlayerObject>());
        if (rankInfo)
        {
            rankInfo.text = soData.openOnRank.ToString();
        }
        // Rank 2 against openOnRank 3 locks the slot and looks up nameOfRanks[2].
        bool isActiveByRank = rc.GetCurrentRank() >= soData.openOnRank;
        lockImage.gameObject.SetActive(!isActiveByRank);

        if (!isActiveByRank)
        {
            buyButton.interactable = false;
            string nameOfRank = rc.nameOfRanks[soData.openOnRank - 1];
            if (lockImage != null)
            {
                lockImage.onClick.RemoveAllListeners();
                lockImage.onClick.AddListener(() => ShowRankInfo(nameOfRank));
            }
        }
    }
    #endregion
}
