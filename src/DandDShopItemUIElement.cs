/*
 * Fills a shop slot for a product item. It looks up the Product by the item's productType and
 * shows its sprite, cost and name. It then hands the item to the drag item and respawns the
 * infinity slot. Last, it shows a lock button when the player's rank is below the product's unlock
 * rank.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class DandDShopItemUIElement : ShopItemUIElement
{
    #region Fields/Properties Inspector
    [Header("DandDShopItemUIElement")]
    public Image itemImage;
    public Text costText;
    public Image backSlotImage;
    public DDItem ddItem;
    public DDSlot ddslot;
    public Text titleText;

    [Header("Lock")]
    public Button lockButton;
    #endregion

    #region Set data
    public override void Fill(ShopItem item)
    {
        base.Fill(item);
        // Expects a ProductShopItem; the as-cast yields null for any other item.
        Product product = ProductData.instance.GetProductByType((item as ProductShopItem).productType);
        itemImage.sprite = product.sprite;
        costText.text = product.GetBuyCost().ToString();
        backSlotImage.sprite = product.sprite;
        titleText.text = product.name.ToUpper();
        ddItem.shopItem = item;
        (ddslot as DDInfinitySlot).RespawnItem();
        SetIcons(product.possibleImages);

        lockButton.transform.SetParent(gameObject.transform);
        RankController rc = MainController.instance.GetController<RankController>();
        bool isActiveByRank = rc.GetCurrentRank() >= product.openOnRank;
        lockButton.gameObject.SetActive(!isActiveByRank);

        if (!isActiveByRank)
        {
            // Ranks start at one but rank names are indexed from zero: openOnRank 3 reads
            // nameOfRanks[2].
            string nameOfRank = rc.nameOfRanks[product.openOnRank - 1];
            // Clearing first keeps a single rank-dialog listener when the element is filled again.
            lockButton.onClick.RemoveAllListeners();
            lockButton.onClick.AddListener(() => { ShowRankInfo(nameOfRank); });
        }
    }
    #endregion
}
