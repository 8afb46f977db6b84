/*
 * Category tile in the multi-category shop. It fills its visuals through the base class, then
 * remembers its owning ManyCategorysShopUI and category so that a button click opens that
 * category's detail list.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryUIElementInMany : CategoryUIElement
{
    #region Fields/Properties Inspector
    private ManyCategorysShopUI manyCategoryShopUI;

    private ShopCategoryData shopCategoryData;
    public Button interactableButton;
    #endregion

    #region Set data
    public void Fill(ManyCategorysShopUI manyCategoryShopUI, Sprite categoryImageSprite, string categoryName)
    {
        Fill(categoryImageSprite, categoryName);
        this.manyCategoryShopUI = manyCategoryShopUI;
    }

    public void Fill(ManyCategorysShopUI manyCategoryShopUI, ShopCategoryData shopCategoryData)
    {
        Fill(shopCategoryData);
        this.manyCategoryShopUI = manyCategoryShopUI;
        this.shopCategoryData = shopCategoryData;
        // The listener reads the fields rather than the parameters, so a click uses the category
        // stored most recently.
        interactableButton.onClick.AddListener(() =>
        {
            this.manyCategoryShopUI.FillDetailData(this.shopCategoryData);
        });
    } 
    #endregion
}
