/*
 * Shows the tips panel only while the shop displays one of the target resource categories. Awake
 * subscribes once to the shop's OnSetShopCategoryData. Each category change then turns the panel
 * on or off and records the matching category.
 */
using UnityEngine;
using UnityEngine.UI;
using Farming;


public class PeriodicTipsButtonAtShopControll : PeriodicTipsButtonAtScreen
{
    [SerializeField]
    private DetailShopUI shop;
    [SerializeField]
    private ResoursesShopCategory[] targetResoursesShopCategory;
    [SerializeField]
    private ResoursesShopCategory currentCategoryInShop;

    private bool isSubscribe;


    protected override void Awake()
    {
        if (!isSubscribe)
        {
            shop.OnSetShopCategoryData += ChangeButtonType;
            isSubscribe = true;
        }
    }
    //Если тип магазина соответствует нужному, то запоминаем категорию и включаем панель подсказок, иначе выключаем.
    private void ChangeButtonType(ShopCategoryData shopCategoryData)
    {
        ResoursesShopCategoryData data = shopCategoryData as ResoursesShopCategoryData;
        bool isButtonActive = false;
        foreach(var targetCategory in targetResoursesShopCategory)
        {
            if(targetCategory == data.category)
            {
                currentCategoryInShop = targetCategory;
                isButtonActive = true;
                break;
            }
        }

        tipsPanel.SetActive(isButtonActive);
    }

    //Вы тут пишите соответствия
    private PeriodicTipMessageType GetTipMessageTypeByShopType(ResoursesShopCategory category)
    {
        switch (category)
        {
            case ResoursesShopCategory.Animals:
                return PeriodicTipMessageType.InAnimalShop;
            case ResoursesShopCategory.Seeds:
                return PeriodicTipMessageType.InSeedsShop;
            default:
                return PeriodicTipMessageType.After5Min;
        }
    }
}
