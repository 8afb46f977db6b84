/*
 * Barn screen that shows one storage of barnStorage at a time and pages through them with arrow
 * buttons that wrap around. SetData resets to the first storage, skips it when it is a gasoline
 * storage, and during the tutorial refill-gas task jumps to the gasoline storage instead;
 * RefresBarnUI then redraws the current storage. barnStorage is indexed right after base.Show, so
 * it must hold at least one storage by then.
 */
using System.Collections.Generic;
using System.Linq;
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class BarnItemStorageUI : ItemStorageUI
{
    [Header("---BarnPart---")]
    public BarnItemStorageUIElement[] storageElements;
    [HideInInspector]
    public List<ItemStorage> barnStorage;
    [HideInInspector]
    public ItemStorage curStorageInBarn;
    int curStorageId;

    public GameObject[] arrowButtonsInBarn;
    public bool isSwitchScreen;

    public Text barnItemStorageTitleText;
    public Text barnItemStorageDescriptionText;
    [Header("BarnRectScaler")]
    public ScrollViewScalable barnItemStorageScrollScalable;

    [SerializeField]
    private Text barnNameText;

    public override void Show(List<ItemStorage> storages)
    {
        // Opens the AmbarScreen before filling it.
        MainController.instance.GetController<GUIController>().showScreen<AmbarScreen>();
        SetData(storages);
    }

    public void SetData(List<ItemStorage> storages)
    {
        base.Show(storages);
        curStorageId = 0;
        // Steps one storage forward, wrapping to 0 when there is only one, and already redraws
        // once; RefresBarnUI below redraws again.
        if (barnStorage[curStorageId].storageType == StorageType.Gasolines)
            OnRightArrowsButtonClick(1);

        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.TUTORIAL)
        {
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskRefillGas)
            {
                ItemStorage gasolineStorage = barnStorage.FirstOrDefault(x => x.storageType == StorageType.Gasolines);
                if (gasolineStorage != null)
                {
                    if (barnStorage.Contains(gasolineStorage))
                        curStorageId = barnStorage.IndexOf(gasolineStorage);
                }


            }
        }

        RefresBarnUI();
    }

    /// <summary>
    /// Passes 0 to every element, and SetCountText hides each count label.
    /// </summary>
    public void FillCounts(ItemStorage storage, BarnItemStorageUIElement[] elements)
    {
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].SetCountText(0);
        }
    }

    /// <summary>
    /// Wraps around the list. Example: with 3 storages, id 2 plus 1 becomes 0 and id 0 minus 1
    /// becomes 2.
    /// </summary>
    public void OnRightArrowsButtonClick(int turn)
    {
        curStorageId += turn;
        if (curStorageId < 0)
        {
            curStorageId = barnStorage.Count - 1;
        }
        else if (curStorageId >= barnStorage.Count)
        {
            curStorageId = 0;
        }

        RefresBarnUI();
    }

    public void RefresBarnUI()
    {
        curStorageInBarn = barnStorage[curStorageId];

        // Runs before FillElements so an empty gas tank has Load called before its contents are
        // drawn.
        CheckLoadGas();

        FillElements(curStorageInBarn, storageElements, this, barnItemStorageTitleText, barnItemStorageDescriptionText, true);
        FillCounts(curStorageInBarn, storageElements);

        // Arrows show only when there is more than one storage to switch to.
        SetActiveArrows((barnStorage.Count > 1));
        // The scroll container is sized by the storage's maxProductCount, not by how many products
        // it holds.
        SetBarnRectScale(curStorageInBarn.maxProductCount);
    }

    void SetActiveArrows(bool value)
    {
        for (int i = 0; i < arrowButtonsInBarn.Length; i++)
        {
            arrowButtonsInBarn[i].SetActive(value);
        }
    }

    public void SetBarnName(string s)
    {
        barnNameText.text = s;
    }

    void CheckLoadGas()
    {
        if (curStorageInBarn.storageType == StorageType.Gasolines)
        {
            GasTank gasTank = curStorageInBarn.GetComponent<GasTank>();
            if (gasTank && gasTank.currentAmount == 0) gasTank.Load();
        }
    }

    void SetBarnRectScale(int elementsCount)
    {
        barnItemStorageScrollScalable.SetContainerParameters(elementsCount);
    }
}
