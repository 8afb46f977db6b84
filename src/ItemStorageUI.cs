/*
 * Displays one storage at a time from the list handed to Show, with arrow buttons cycling through
 * them. RefresUI is the single redraw path: it picks the current storage, loads an empty gas tank,
 * fills one UI element per slot up to the storage's cap, sets the title and description text and
 * resizes the scroll area. Show must receive a non-empty list, since it reads the first entry at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Farming;

public class ItemStorageUI : MonoBehaviour
{
    public ItemStorageUIElement[] elements;
    public ItemStorage curStorage;

    private int curStorageId;

    public GameObject[] arrowButtons;

    public Text itemStorageTitleText;
    public Text itemStorageDescriptionText;

    [Header("RectScaler")]
    public ScrollViewScalable itemStorageScrollScalable;

    private List<ItemStorage> itemStorages = new List<ItemStorage>();

    #region Set names and descriptions
    /// <summary>
    /// A set isNeedUseConcreteTitle uses the storage's own title; otherwise a Vehicle or Item
    /// parent supplies its data name, a Player parent without a PlayerObject gives Your cargo, and
    /// anything else leaves the text empty. A null Text skips everything.
    /// </summary>
    public void SetItemStorageTitleText(ItemStorage storage, Text titleText)
    {
        if (titleText)
        {
            string title = string.Empty;

            if (storage.isNeedUseConcreteTitle == true)
            {
                title = storage.title;
            }
            else
            {
                PlayerObject playerObject = storage.GetComponentInParent<PlayerObject>();
                if (playerObject)
                {
                    if (playerObject is Vehicle || playerObject is Item)
                    {
                        title = VehiclesAndEquipmentData.instance.GetSomeObjectData(playerObject).name;
                    }
                }
                else if (storage.GetComponentInParent<Player>())
                {
                    title = "Your cargo";
                }
            }

            titleText.text = title;
        }
    }

    /// <summary>
    /// Follows the title rules, except that the player's own storage gets an empty description.
    /// </summary>
    public void SetItemStorageDescriptionText(ItemStorage storage, Text descriptionText)
    {
        if (descriptionText)
        {
            string description = string.Empty;

            if (storage.isNeedUseConcreteDescription == true)
            {
                description = storage.description;
            }
            else
            {
                PlayerObject playerObject = storage.GetComponentInParent<PlayerObject>();
                if (playerObject)
                {
                    if (playerObject is Vehicle || playerObject is Item)
                    {
                        description = VehiclesAndEquipmentData.instance.GetSomeObjectData(playerObject).description;
                    }
                }
                else if (storage.GetComponentInParent<Player>())
                {
                    description = string.Empty;
                }
            }

            descriptionText.text = description;
        }
    }
    #endregion

    public virtual void Show(List<ItemStorage> storages)
    {
        itemStorages = storages;
        curStorageId = 0;

        // Stepping forward by one skips a gas storage at the front; with only one storage the
        // index wraps back to 0 and that storage is shown anyway.
        if (itemStorages[curStorageId].storageType == StorageType.Gasolines) //костыль, сделал по быстрому
            OnLeftArrowsButtonClick(1);

        RefresUI();

        //Если доливать что-то, нужно заново обновить ui
        Invoke("RefresUI", 2);
    }

    /// <summary>
    /// Elements beyond the storage's cap are hidden unless isDeactivateExcessElements is false, and
    /// slots beyond the element count are not shown at all. Each active element needs a DDSlot
    /// component, which is pointed at the storage.
    /// </summary>
    public void FillElements(ItemStorage storage, ItemStorageUIElement[] elements, ItemStorageUI storageUI, Text titleText, Text descriptionText, bool isDeactivateExcessElements = true)
    {
        for (int i = 0; i < elements.Length; i++)
        {
            //если в indexStorage есть хранилище
            if (i < storage.maxProductCount)
            {
                elements[i].gameObject.SetActive(true);
                elements[i].parentStorageUI = storageUI;
                ProductAtStorage productAtStorage = storage.GetProductAtStorageById(i);
                if (productAtStorage != null)
                {
                    elements[i].Fill(storage, productAtStorage, i, productAtStorage.percents);
                }
                else
                {
                    elements[i].Clear(storage);
                }
                elements[i].GetComponent<DDSlot>().itemStorage = storage;
            }
            //деактивируем слоты,которых нет в хранилище
            else if (isDeactivateExcessElements)
            {
                elements[i].gameObject.SetActive(false);
            }
        }

        SetItemStorageTitleText(storage, titleText);
        SetItemStorageDescriptionText(storage, descriptionText);
    }

    /// <summary>
    /// Despite the name, turn can be either sign, and the index wraps at both ends. Example: with
    /// three storages, index 0 and turn -1 go to 2, and index 2 and turn 1 go back to 0.
    /// </summary>
    public void OnLeftArrowsButtonClick(int turn)
    {
        curStorageId += turn;

        if (curStorageId < 0)
            curStorageId = itemStorages.Count - 1;
        else if (curStorageId >= itemStorages.Count)
        {
            curStorageId = 0;
        }

        RefresUI();
    }

    public void RefresUI()
    {
        curStorage = itemStorages[curStorageId];
        CheckLoadGas();

        FillElements(curStorage, elements, this, itemStorageTitleText, itemStorageDescriptionText);
        // The arrows appear only when there is more than one storage to cycle through.
        SetActiveArrows(itemStorages.Count > 1);
        SetRectScale(curStorage.maxProductCount);
    }

    #region private
    private void SetActiveArrows(bool value)
    {
        for (int i = 0; i < arrowButtons.Length; i++)
        {
            arrowButtons[i].SetActive(value);
        }
    }

    private void CheckLoadGas()
    {
        if (curStorage.storageType == StorageType.Gasolines)
        {
            GasTank gasTank = curStorage.GetComponent<GasTank>();
            // Loads only a completely empty tank, tested by exact comparison with 0.
            if (gasTank && gasTank.currentAmount == 0)
            {
                gasTank.Load();
            }
        }
    }

    private void SetRectScale(int elementsCount)
    {
        itemStorageScrollScalable.SetContainerParameters(elementsCount);
    }
    #endregion
}
