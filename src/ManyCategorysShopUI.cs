/*
 * Top-level shop screen with one tile per category, up to the number of assigned tiles. Clicking a
 * tile asks the detail UI to show that single category. isBought is reset each time the object is
 * enabled, and ShopItemUIElement sets it after a buy click.
 */
using Farming;
using UnityEngine;

public class ManyCategorysShopUI : ShopUI
{
	#region Fields/Properties Inspector
	[SerializeField]
	private CategoryUIElementInMany[] elements;
	[SerializeField]
	private DetailShopUI detailShopUI;

	[HideInInspector]
	public bool isBought = false;
	#endregion

	#region Fill
	public override void ShowShopUI(ShopCategoryData[] shopCategoryDatas)
	{
		base.ShowShopUI(shopCategoryDatas); 
		FillData();
	}

	private void FillData()
	{
		// Extra tiles are hidden when there are fewer categories than tiles; categories past the
		// last tile are not shown.
		for (int i = 0; i < elements.Length; i++)
		{
			if (i < shopCategoryDatas.Length)
			{
				elements[i].gameObject.SetActive(true);
				elements[i].Fill(this, shopCategoryDatas[i]);
			}
			else
			{
				elements[i].gameObject.SetActive(false);
			}
		}
	}

	public void FillDetailData(ShopCategoryData shopCategoryData)
	{
		detailShopUI.ShowShopUI(new ShopCategoryData[] { shopCategoryData });
	}
	#endregion

	#region UI Actions
	public override void ShowScreen()
	{
		base.ShowScreen();
		MainController.instance.GetController<GUIController>().showScreen<ScreenDillerShop>();
	}
	#endregion

	private void OnEnable()
	{
		isBought = false;
	}

	private void OnDisable()
	{
	}
}
