/*
 * Shows one shop category as an image and an upper-cased name in two Inspector-assigned widgets.
 * The generic Fill skips any widget that is unassigned or whose value is missing. The
 * ShopCategoryData overload goes through the generic Fill when a sprite exists, and otherwise sets
 * only the name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryUIElement : MonoBehaviour {

    #region Fields/Properties Inspector
    [SerializeField]
    private Image categoryImage;
    [SerializeField]
    private Text categoryNameText;
    #endregion

    public void Fill(Sprite categoryImageSprite, string categoryName)
    {
        if (categoryImage != null && categoryImageSprite != null)
        {
            categoryImage.sprite = categoryImageSprite;
        }

        // An empty name leaves the earlier text in place; a name such as "Oats" is shown as
        // "OATS".
        if (categoryNameText != null && !categoryName.Equals(string.Empty))
        {
            categoryNameText.text = categoryName.ToUpper();
        }
    }

    public void Fill(ShopCategoryData shopCategoryData)
    {
        // Expects a DillerShopCategoryData; the direct cast throws for any other category type.
        DillerShopCategoryData dillerCategoryData = (DillerShopCategoryData)shopCategoryData;
        if (dillerCategoryData.categorySprite != null)
        {
            Fill(dillerCategoryData.categorySprite, shopCategoryData.categoryName);
        }
        else
        {
            if (categoryNameText != null && !shopCategoryData.categoryName.Equals(string.Empty))
            {
                categoryNameText.text = shopCategoryData.categoryName.ToUpper();
            }
        }
    }
}
