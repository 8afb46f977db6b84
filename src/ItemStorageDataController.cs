/*
 * Saves and restores the contents of every ItemStorage found on registered vehicles and their
 * items through PlayerPrefs. The vehicle data controller drives it: its add events register each
 * storage under the object's id and a per-object key, and its save and load events run SaveData
 * and LoadData over the registered list. Keys are built from that prefix, fixed field names and
 * the slot index, so a storage must be registered with the same id and child order to find its
 * data again.
 */
using System.Collections.Generic;
using UnityEngine;
using Farming;
using System;

public class ItemStorageDataController : Controller
{
    [SerializeField]
    private VehicleDataController vehicleDataController;

    public List<ItemStorageSaveData> itemStorageDatas = new List<ItemStorageSaveData>();

    #region unityMethods
    public void Awake()
    {
        // Storages must be registered before OnLoad fires, because LoadData only walks the list
        // built through these events.
        vehicleDataController.OnAddVehicle += TryAddVehicleToList;
        vehicleDataController.OnAddItem += TryAddVehicleItemToList;
        vehicleDataController.OnSave += SaveData;
        vehicleDataController.OnLoad += LoadData;
    }
    #endregion
    #region Save&Load
    public void SaveData()
    {
        for (int stotageIndex = 0; stotageIndex < itemStorageDatas.Count; stotageIndex++)
        {
            // Example: extraKey Vehicle_storage1 with id 4 gives the prefix Vehicle_storage14, and
            // slot 2's fill is stored under Vehicle_storage14itemStorageDatasproducts2percents.
            string keyPrefix = itemStorageDatas[stotageIndex].extraKey + itemStorageDatas[stotageIndex].id;

            PlayerPrefs.SetInt(keyPrefix + "itemStorageDatasmaxProductCount", itemStorageDatas[stotageIndex].storage.maxProductCount);
            // Walks every slot index up to the cap, not just the filled count, and writes -1 as
            // the type of empty indices so that slots left over from an earlier, fuller save are
            // skipped on load.
            for (int productIndex = 0; productIndex < itemStorageDatas[stotageIndex].storage.maxProductCount; productIndex++)
            {
                if (itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex) != null)
                {
                    PlayerPrefs.SetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "productType", (int)itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex).productType);
                    PlayerPrefs.SetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "count", itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex).count);
                    PlayerPrefs.SetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "isCanMultyStorage", itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex).isCanMultyStorage ? 1 : 0);
                    PlayerPrefs.SetFloat(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "percents", itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex).percents);
                }
                else
                {
                    PlayerPrefs.SetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "productType", -1);
                }
            }
        }

        PlayerPrefs.Save();
    }

    public void LoadData()
    {
        for (int stotageIndex = 0; stotageIndex < itemStorageDatas.Count; stotageIndex++)
        {
            string keyPrefix = itemStorageDatas[stotageIndex].extraKey + itemStorageDatas[stotageIndex].id;

            // A saved cap replaces the scene value before the slots are read, so the loop below
            // covers every saved index.
            if (PlayerPrefs.HasKey(keyPrefix + "itemStorageDatasmaxProductCount"))
            {
                itemStorageDatas[stotageIndex].storage.maxProductCount = PlayerPrefs.GetInt(keyPrefix + "itemStorageDatasmaxProductCount");
            }

            for (int productIndex = 0; productIndex < itemStorageDatas[stotageIndex].storage.maxProductCount; productIndex++)
            {
                int productType = PlayerPrefs.GetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "productType");
                // GetInt returns 0 for a missing key, so the HasKey test keeps absent slots from
                // loading as type 0; -1 marks a slot saved as empty.
                if (PlayerPrefs.HasKey(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "productType") && productType >= 0)
                {
                    float procent = PlayerPrefs.GetFloat(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "percents");
                    // each saved product gets its own slot, as AddProduct would top up an earlier part-used one
                    float remainder;
                    // Assumes the storage starts empty, so the slot just added sits at
                    // productIndex and the lines below patch that slot; saved slots are contiguous
                    // from 0 because SaveData writes them in list order.
                    itemStorageDatas[stotageIndex].storage.AddNewProduct((ProductType)productType, procent, out remainder);
                    itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex).productType = (ProductType)PlayerPrefs.GetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "productType");
                    itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex).count = PlayerPrefs.GetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "count");
                    itemStorageDatas[stotageIndex].storage.GetProductAtStorageById(productIndex).isCanMultyStorage = PlayerPrefs.GetInt(keyPrefix + "itemStorageDatasproducts" + productIndex.ToString() + "isCanMultyStorage") == 1 ? true : false;
                }
            }
            // AddNewProduct raises no list event, so listeners are told once per storage after all
            // its slots are restored.
            if (itemStorageDatas[stotageIndex].storage.OnProductListChange != null)
                itemStorageDatas[stotageIndex].storage.OnProductListChange(itemStorageDatas[stotageIndex].storage.GetProducts());
        }
    }

    #endregion

    #region Add Storage

    /// <summary>
    /// Child storages are numbered in GetComponentsInChildren order, giving keys Vehicle_storage0,
    /// Vehicle_storage1 and so on under the vehicle's id.
    /// </summary>
    private void TryAddVehicleToList(Vehicle vehicle, int id)
    {
        ItemStorage[] itemStorages = vehicle.GetComponentsInChildren<ItemStorage>();

        for (int i = 0; i < itemStorages.Length; i++)
        {
            AddStorage(itemStorages[i], id, "Vehicle_storage" + i.ToString());
        }
    }

    private void TryAddVehicleItemToList(Item item, int id)
    {
        ItemStorage[] itemStorages = item.GetComponentsInChildren<ItemStorage>();

        for (int i = 0; i < itemStorages.Length; i++)
        {
            AddStorage(itemStorages[i], id, "Item_storage" + i.ToString());
        }
    }

    /// <summary>
    /// Null storages are skipped; registering the same storage twice creates two records with
    /// identical keys.
    /// </summary>
    private void AddStorage(ItemStorage itemStorage, int id, string extraKey)
    {
        if (itemStorage != null)
        {
            itemStorageDatas.Add(new ItemStorageSaveData
            {
                storage = itemStorage,
                id = id,
                extraKey = extraKey
            });
        }
    }
    #endregion
}

/// <summary>
/// Links a live storage to the id and key prefix its PlayerPrefs entries are stored under.
/// </summary>
[Serializable]
public class ItemStorageSaveData
{
    public ItemStorage storage;
    public int id;
    public string extraKey;
}
