/*
 * Drives one UI slot of an item storage: Fill shows a stored product as an item object in the slot
 * and Clear removes it. While the component is enabled, the slot's OnBuy, OnSell and OnMove events
 * change the contents of the storage recorded in tempStorage, so Fill or Clear has to bind a
 * storage before any of these events arrives. After each change the handler refreshes
 * parentStorageUI, and a move also refreshes the source element's UI. With isCanVisualizeGasTank
 * set, a gasoline storage holding a product at id 0 also refills its GasTank and shows the gas
 * tank panel.
 */
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class ItemStorageUIElement : MonoBehaviour
{
    public DDProductSlot slot;
    public GameObject itemPrefab;

    /// <summary>
    /// Item object shown in the slot, taken from slot.item when present and otherwise created from
    /// itemPrefab by Fill.
    /// </summary>
    private DDItem tempItem;
    private int tempId;
    [Header("Dont Set")] public ItemStorage tempStorage;
    public ItemStorageUI parentStorageUI;

    /// <summary>
    /// Number of Sell calls on this component so far, sent with each sell analytics event.
    /// </summary>
    private int countOfSelling;

    [Header("For Gas Tank")]
    public bool isCanVisualizeGasTank;
    public GameObject gasTankDataGO;
    public Text gasTankDataText;


    /// <summary>
    /// Binds this element to storage and shows product, reusing the slot's item object or creating
    /// one; percents reaches the item only when it is a DDItemWithPercents.
    /// </summary>
    public virtual void Fill(ItemStorage storage, ProductAtStorage product, int id, float percents)
    {
        tempStorage = storage;
        tempId = id;

        slot.storageType = storage.storageType;
        tempItem = slot.item;

        if (tempItem == null)
        {
            tempItem = Instantiate(itemPrefab, transform).GetComponent<DDItem>();
            tempItem.transform.localPosition = Vector3.zero;
            // First sibling is drawn first by Unity UI, so the item sits beneath the element's
            // other children.
            tempItem.transform.SetAsFirstSibling();
        }
        tempItem.gameObject.SetActive(true);
        // Buy later reads the product type back through this shopItem.
        tempItem.shopItem = new ProductShopItem
        {
            productType = product.productType
        };

        //устанавливаем новый тип предмета, если вдруг его нужно будет продать
        tempItem.productAtStorage = product;


        //Нам важно только отображать иконку
        tempItem.GetComponent<Image>().sprite = ProductData.instance.GetProductByType(product.productType).sprite;

        if (tempItem is DDItemWithPercents)
        {
            (tempItem as DDItemWithPercents).SetCurPercents(percents);
        }

        if (isCanVisualizeGasTank)
        {
            TryVisualizeGasData(storage);
        }
    }

    /// <summary>
    /// Binds the element to storage with no product shown and destroys the slot's item object if
    /// there is one.
    /// </summary>
    public void Clear(ItemStorage storage)
    {
        tempStorage = storage;

        slot.storageType = storage.storageType;
        tempItem = slot.item;

        if (tempItem != null)
        {
            Destroy(tempItem.gameObject);
        }

        if (isCanVisualizeGasTank)
        {
            gasTankDataGO.SetActive(false);
        }
    }

    private void OnEnable()
    {
        slot.OnBuy += Buy;
        slot.OnSell += Sell;
        slot.OnMove += Move;
    }

    private void OnDisable()
    {
        slot.OnBuy -= Buy;
        slot.OnSell -= Sell;
        slot.OnMove -= Move;
    }

    /// <summary>
    /// Adds one unit of the item's product; the part that does not fit comes back as remainder and
    /// is refunded as buy cost times remainder, truncated to int. For example, a buy cost of 30
    /// with a remainder of 0.5 refunds 15 gold.
    /// </summary>
    private void Buy(DDItem item)
    {
        Debug.Log("Buy");
        float remainder;
        tempStorage.AddProduct((item.shopItem as ProductShopItem).productType, 1, out remainder);
        Debug.Log("remainder " + remainder);

        //получаем как будет выглядеть сдачу в виде монет
        if (remainder > 0)
        {
            int productBuyCost = ProductData.instance.GetProductByType((item.shopItem as ProductShopItem).productType).GetBuyCost();
            float changeCost = productBuyCost * (remainder);
            MainController.instance.GetController<GoldController>().AddGold((int)changeCost);
        }

        if (isCanVisualizeGasTank)
        {
            TryFillGas(tempStorage, 1);
        }

        RefreshUI(parentStorageUI);

    }

    /// <summary>
    /// Pays the sell cost scaled by the item's current fraction and then removes that exact
    /// ProductAtStorage from the bound storage. For example, sellCost 40 at 0.75 pays 30, and 10 at
    /// 0.99 pays 9 because the cast truncates.
    /// </summary>
    private void Sell(DDItem item)
    {
        countOfSelling++;
        Debug.Log("Sell");

        int sellCost =
            ProductData.instance.GetProductByType(item.productAtStorage.productType).sellCost;
        float sellSummaryCost =
            ((item as DDItemWithPercents).GetCurPercents())
            * (sellCost);
        MainController.instance.GetController<GoldController>().AddGold((int)sellSummaryCost);

        tempStorage.RemoveConcreteProduct(item.productAtStorage);

        //Счетчик, показывающий сколько раз был осуществлен процесс продажи
        //Тип проданного товара
        Analytics.CustomEvent("count of sold types", new Dictionary<string, object>
        {
            {"count of selling", countOfSelling},
            {"type of sold product", item.productAtStorage.productType}
        });

        RefreshUI(parentStorageUI);
    }

    /// <summary>
    /// The product leaves the source element's storage first, then its percents are added here, and
    /// any remainder is added back to the source storage so that part stays where it was. Both
    /// storage UIs are refreshed at the end.
    /// </summary>
    private void Move(DDItem item, DDSlot sourceSlot)
    {

        Debug.Log("Move");
        //Удаляем продукт из хранилища, откуда мы берем этот продукт
        sourceSlot.GetComponent<ItemStorageUIElement>().tempStorage.RemoveConcreteProduct(item.productAtStorage);
        Debug.Log("storage to Remove " + sourceSlot.GetComponent<ItemStorageUIElement>().tempStorage);

        // И добавляем в наше хранилище этот же продукт
        float remainder;
        tempStorage.AddProduct(item.productAtStorage.productType, item.productAtStorage.percents, out remainder);
        Debug.Log("storage to Add " + tempStorage);
        Debug.Log("remainder " + remainder);
        if (remainder > 0)
        {
            //произошло непредвиденное, но не страшное, просто оставим его в старом хранилище
            sourceSlot.GetComponent<ItemStorageUIElement>().tempStorage.AddProduct(item.productAtStorage.productType, remainder);
        }

        if (isCanVisualizeGasTank)
        {
            TryFillGas(tempStorage, item.productAtStorage.percents);
        }

        RefreshUI(parentStorageUI);
        RefreshUI(sourceSlot.GetComponent<ItemStorageUIElement>().parentStorageUI);
    }

    /// <summary>
    /// Refreshes the given UI and, when it is a BarnItemStorageUI, its barn view as well.
    /// </summary>
    private void RefreshUI(ItemStorageUI storageUI)
    {
        storageUI.RefresUI();
        if (storageUI is BarnItemStorageUI)
        {
            (storageUI as BarnItemStorageUI).RefresBarnUI();
        }
    }

    /// <summary>
    /// The panel shows only for a gasoline storage with a product at id 0, and in that case its
    /// text child is hidden; every other case hides the panel.
    /// </summary>
    private void TryVisualizeGasData(ItemStorage storage)
    {
        if (storage.storageType == StorageType.Gasolines)
        {
            if (storage.GetProductAtStorageById(0) != null)
            {
                gasTankDataGO.SetActive(true);
                gasTankDataText.gameObject.SetActive(false);
            }
            else
            {
                gasTankDataGO.SetActive(false);
            }
        }
        else
        {
            gasTankDataGO.SetActive(false);
        }
    }

    /// <summary>
    /// Refills the GasTank on the storage's GameObject only under the same gasoline and id 0
    /// condition, then updates the panel.
    /// </summary>
    private void TryFillGas(ItemStorage storage, float fillPercents)
    {
        if (storage.storageType == StorageType.Gasolines && storage.GetProductAtStorageById(0) != null)
        {
            storage.GetComponent<GasTank>().RestoreTankInProcentage(fillPercents);
            TryVisualizeGasData(storage);
        }
    }
}
