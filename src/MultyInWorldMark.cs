/*
 * Shows the contents of one storage as a row of marks: the object's own mark, one percent mark per
 * storage slot, and a fold button. Start picks the first storage under the root flagged for marks
 * and builds the row once. After that, each product list change refills the percent marks, toggles
 * the fold button and re-sorts. Closed mode shows only the first countToViewInCloseMode products
 * and open mode shows all of them. The button appears only when there are more products than that
 * count. Marks shrink and the row halves while the parent player object is in use.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultyInWorldMark : MonoBehaviour
{
    public SomeObjectInWorldMark someObjectInWorldMarker;
    public InWorldFoldingButton inWorldFoldingButton;
    [SerializeField]
    private GameObject percentMarkPrefab;
    [SerializeField]
    private InWorldMarkSorter sorter;

    [HideInInspector]
    public bool isOpen;

    private ItemStorage targetStorage;
    private PlayerObject parentPlayerObject;

    public List<InWorldMarkWithPercents> percentsMark = new List<InWorldMarkWithPercents>();

    private List<ProductAtStorage> productsInStorage = new List<ProductAtStorage>();
    private int countToViewInCloseMode = 1;

    void Start()
    {
        inWorldFoldingButton.gameObject.SetActive(false);
        inWorldFoldingButton.Init(this);

        // If no storage is flagged, Init never runs and the row is never built.
        ItemStorage[] storages = transform.root.GetComponentsInChildren<ItemStorage>();

        foreach (ItemStorage storage in storages)
        {
            if (storage.isStorageForVisualizeInMarks)
            {
                targetStorage = storage;
                Init();
                break;
            }
        }
    }

    void Init()
    {
        sorter.Clear();
        sorter.Add(someObjectInWorldMarker);

        // One mark is created per unit of storage capacity; each starts empty and is reused as
        // products change.
        for(int i = 0; i < targetStorage.maxProductCount; i++)
        {
            GameObject markObject = Instantiate(percentMarkPrefab, transform);
            InWorldMarkWithPercents inWorldMarkPercent = markObject.GetComponent<InWorldMarkWithPercents>();
            percentsMark.Add(inWorldMarkPercent);

            inWorldMarkPercent.SetMarkWithData(null);
            sorter.Add(inWorldMarkPercent);
        }

        sorter.Add(inWorldFoldingButton);

        // Subscribed here and removed in OnDestroy; the direct call shows the contents the storage
        // already has.
        targetStorage.OnProductListChange += SetPercentMarks;
        SetPercentMarks(targetStorage.GetProducts());
    }

    public void Sort()
    {
        // Looked up once and cached; its isUse chooses the small scale and the halved row length.
        if (!parentPlayerObject)
            parentPlayerObject = GetComponentInParent<PlayerObject>();
            
        DoScaleForPercents();
        sorter.ForcedSort(parentPlayerObject.isUse);
    }

    void OnDestroy()
    {
        if (targetStorage)
        {
            targetStorage.OnProductListChange -= SetPercentMarks;
        }
    }

    void SetPercentMarks(List<ProductAtStorage> products)
    {
        productsInStorage = products;

        VisualizePercentsList();

        inWorldFoldingButton.gameObject.SetActive(products.Count > countToViewInCloseMode);

        Sort();
    }

    public void DoScaleForPercents()
    {
        foreach (InWorldMarkWithPercents mark in percentsMark)
        {
            mark.transform.localScale = Vector3.one * (parentPlayerObject.isUse ? mark.smallScale : mark.normalScale);
        }

        inWorldFoldingButton.transform.localScale = Vector3.one * (parentPlayerObject.isUse ? inWorldFoldingButton.smallScale : inWorldFoldingButton.normalScale);
    }

    public void SwitchOpenClose()
    {
        isOpen = !isOpen;
        VisualizePercentsList();
        Sort();
    }

    void VisualizePercentsList()
    {
        for (int i = 0; i < percentsMark.Count; i++)
        {
            // Example: with three products and countToViewInCloseMode 1, marks 0 to 2 are filled
            // when open but only mark 0 when closed; every other mark is cleared with null.
            if (isOpen && i < productsInStorage.Count || (!isOpen && i < productsInStorage.Count && i < countToViewInCloseMode))
            {
                percentsMark[i].SetMarkWithData(ProductData.instance.GetProductByType(productsInStorage[i].productType));
                percentsMark[i].SetPercents(productsInStorage[i].percents);
            }
            else
            {
                percentsMark[i].SetMarkWithData(null);
            }
        }
    }
}
