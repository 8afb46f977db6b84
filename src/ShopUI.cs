/*
 * Base shop view that stores category data, then shows itself either through GUIController as
 * ScreenProductShop, when that component is on the same object, or by activating shopUIObject.
 * While enabled it calls Refresh on each rank update; the base Refresh does nothing.
 */
using UnityEngine;
using Farming;

public class ShopUI : MonoBehaviour
{

    public GameObject shopUIObject;
    protected ShopCategoryData[] shopCategoryDatas;

    public virtual void Refresh()
    {

    }

    private void OnEnable()
    {
        MainController.instance.GetController<RankController>().onRankUpdate += Refresh;
    }

    private void OnDisable()
    {
        // Matches the subscription in OnEnable so a disabled shop is not refreshed.
        MainController.instance.GetController<RankController>().onRankUpdate -= Refresh;
    }


    public virtual void ShowShopUI(ShopCategoryData[] shopCategoryDatas)
    {
        this.shopCategoryDatas = shopCategoryDatas;
        ShowScreen();
        
    }

    public virtual void ShowScreen()
    {
        if(GetComponent<ScreenProductShop>())
        {
            MainController.instance.GetController<GUIController>().showScreen<ScreenProductShop>();
        } else
        {
            shopUIObject.SetActive(true);
        }
    }
}
