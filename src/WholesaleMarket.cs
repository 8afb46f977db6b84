/*
 * When enterZone reports storages, walks every slot of each storage and, for each eligible
 * product, opens a sell dialog for all products of that type in that storage, waiting frame by
 * frame for an answer. Selling pays GetCost outside the tutorial and removes those products;
 * declining just moves on. The third dialog button shows an incentivized ad whose completion
 * raises the price by bonus and updates the dialog. A new entry stops the running walk and starts
 * over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Farming;
using UnityEngine;

public class WholesaleMarket : MonoBehaviour
{
    public ResoursesShopEnterZone enterZone;
    public ProductType[] typesToAutoSell;

    private Coroutine findCoroutine;
    private bool isCanMoveNext;
    private bool isHaveBonus;
    /// <summary>
    /// Fraction added to the price once IncentivizedComplited fires: 0.1 adds 10%.
    /// </summary>
    private float bonus = 0.1f;

    private ScreenSellDialog sellDialog;

    private ProductAtStorage productToSell;

    /// <summary>
    /// Shared by the dialog callbacks, AddBonus and GetCost; cleared and refilled for each dialog.
    /// </summary>
    private List<ProductAtStorage> productsToSell = new List<ProductAtStorage>();

    private void Awake()
    {
        enterZone.OnItemStorageEnter += SaleAllProducts;
    }

    void SaleAllProducts(List<ItemStorage> storages)
    {
        // A new entry restarts the walk from the first storage.
        if (findCoroutine != null)
        {
            StopCoroutine(findCoroutine);
        }

        findCoroutine = StartCoroutine(FindProductToSell(storages));
    }

    IEnumerator FindProductToSell(List<ItemStorage> storages)
    {
        GUIController guiController = MainController.instance.GetController<GUIController>();
        sellDialog = guiController.FindScreen<ScreenSellDialog>() as ScreenSellDialog;
        for (int i = 0; i < storages.Count; i++)
        {
            // Slots are visited from the highest id down to 0.
            for (int j = storages[i].maxProductCount - 1; j >= 0; j--)
			{
                // Reset for each slot so every dialog starts without a bonus and blocks until
                // answered.
                isCanMoveNext = false;
                isHaveBonus = false;

				productToSell = storages[i].GetProductAtStorageById(j);
				if(productToSell != null)
				{
                    // An empty typesToAutoSell allows any product flagged
                    // isCanAutoSellAtMarketplace; otherwise only listed types are offered.
                    if ((typesToAutoSell.Length == 0 && ProductData.instance.GetProductByType(productToSell.productType).isCanAutoSellAtMarketplace) || (typesToAutoSell.Length > 0 && typesToAutoSell.Contains(productToSell.productType)))
                    {
                        Product tempProduct = ProductData.instance.GetProductByType(productToSell.productType);
                        productsToSell.Clear();
                        storages[i].GetProductsByType(productToSell.productType, productsToSell);
                        // The title gets an X and the count when there are several products; the
                        // shown price is truncated to int.
                        sellDialog.SetDialog("SELL", tempProduct.name + ((productsToSell.Count > 1) ? " X" + productsToSell.Count : string.Empty), (int)GetCost(productsToSell), delegate ()
                        {
                            if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.TUTORIAL)
                            {
                                TakeMoneyForProduct(productsToSell);
                            }
                            // The callback runs while the coroutine waits at this i, so
                            // storages[i] is still the current storage.
                            storages[i].RemoveConcreteProducts(productsToSell);
                            isCanMoveNext = true;
                        }, delegate () {
                            isCanMoveNext = true;
                        }, delegate ()
                        {
                            MIBEVO_Show.IncentivizedComplited += AddBonus;
                            MIBEVO_Show.Instance.ShowIncentivized();
                        }, "SELL", "NO", tempProduct.sprite);
                        guiController.showScreen<ScreenSellDialog>();
                        // Polls once per frame until the sell or decline callback sets
                        // isCanMoveNext.
                        while (!isCanMoveNext)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        // Removes the bonus handler when no ad completed; AddBonus also removes
                        // itself.
                        MIBEVO_Show.IncentivizedComplited -= AddBonus;
                    }
                }
            }
        }

        // Marks that no walk is running.
        findCoroutine = null;

        yield return null;
    }

    void AddBonus()
    {
        isHaveBonus = true;
        sellDialog.SetProductSellCost((int)GetCost(productsToSell));
        MIBEVO_Show.IncentivizedComplited -= AddBonus;
    }

	void TakeMoneyForProduct(List<ProductAtStorage> products)
    {
        float earnedMoney = GetCost(products);
        MainController.instance.GetController<GoldController>().AddGold((int)earnedMoney);
    }

    /// <summary>
    /// Sums sellCost times percents for each product, then adds the bonus fraction. Example: two
    /// products of sellCost 10 at percents 1 and 0.5 give 15, and 16.5 with the bonus, shown and
    /// paid as 16.
    /// </summary>
    float GetCost(List<ProductAtStorage> products)
    {
        float earnedMoney = 0;
        foreach (var product in products)
        {
            Product original = ProductData.instance.GetProductByType(product.productType);
            earnedMoney += original.sellCost * product.percents;
        }
        if(isHaveBonus)
        {
            earnedMoney += earnedMoney * bonus;
        }
        return earnedMoney;
    }
}
