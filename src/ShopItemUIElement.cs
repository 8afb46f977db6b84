/*
 * Base shop slot widget. Fill stores the item, rewires the buy button to buy it and flag the
 * multi-category screen as bought, and shows the discount panel when the reward handler has a
 * discount. Subclasses add their own visuals. The helpers show a rank-lock dialog, fill icon
 * images from a sprite list, and show or hide a power label.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemUIElement : MonoBehaviour
{
    #region Fields/Properties Inspector
    public Button buyButton;

    [Header("Discount")]
    public GameObject discountPanelGO;
    public Text discountAmountText;

    protected ShopItem curItem;

    [Header("Icons")]
    public System.Collections.Generic.List<Image> iconManager;

    public Text rankInfo;
    #endregion

    #region Logic
    public virtual void Fill(ShopItem item)
    {
        curItem = item;
        if (buyButton != null)
        {
            // Removing old listeners first means a refilled slot buys only its newest item.
            buyButton.onClick.RemoveAllListeners();
            buyButton.onClick.AddListener(() =>
            {
                Debug.Log(gameObject.name);
                item.Buy();
                // Finds a ManyCategorysShopUI in the scene on each click.
                FindObjectOfType<ManyCategorysShopUI>().isBought = true;
            });
        }

        if (discountPanelGO)
        {
            if (VALRABEX.Plugins.Rewards.RewardSpinUIHandler.Instance.curDiscount > 0)
            {
                discountPanelGO.SetActive(true);
                // A discount of 15 shows as "15%".
                discountAmountText.text = VALRABEX.Plugins.Rewards.RewardSpinUIHandler.Instance.curDiscount.ToString() + "%";
            }
            else
            {
                discountPanelGO.SetActive(false);
            }
        }
    }

    #endregion

    #region Icons logic
    public void ShowRankInfo(string nameOfRank)
    {
        ScreenNewDialog sc = MainController.instance.GetController<GUIController>().FindScreen<ScreenNewDialog>() as ScreenNewDialog;
        sc.SetDialog(string.Empty, "Achieve rank\n\"" + nameOfRank + "\" to buy this.",
                     null,
                     null,
                     "OK",
                     false, string.Empty, InfoManType.Tutorial);
        MainController.instance.GetController<GUIController>().showScreen<ScreenNewDialog>();
    }

    public void SetIcons(System.Collections.Generic.List<Sprite> list)
    {
        // Hiding every icon first clears icons left over from the previous item.
        foreach (Image im in iconManager)
        {
            if (im)
            {
                im.gameObject.SetActive(false);
            }
        }
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Three sprites and two images show two icons and log an error for index 2.
                if (i < iconManager.Count && iconManager[i])
                {
                    iconManager[i].gameObject.SetActive(true);
                    iconManager[i].sprite = list[i];
                }
                else
                {
                    Debug.LogError("There is no [" + i + "] element in iconManager list.");
                }
            }
        }
    }
    #endregion

    #region Util
    public void SetHPText(Text horsePowerText, int power)
    {
        // Zero or negative power hides the label instead of showing "Power: 0".
        if (power > 0)
        {
            horsePowerText.text = "Power: " + power.ToString();
            horsePowerText.gameObject.SetActive(true);
        }
        else
        {
            horsePowerText.gameObject.SetActive(false);
        }
    } 
    #endregion
}
