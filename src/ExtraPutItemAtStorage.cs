/*
 * Adds count units of productType to a storage, in one of two ways. In Awake it can hook an
 * ExtraAddonSpawn so that the spawned item's child ItemStorage receives the whole count in a
 * single call. In Start it can fill a fixed ItemStorage, splitting the count into unit calls.
 */
using UnityEngine;

public class ExtraPutItemAtStorage : MonoBehaviour
{
    public ProductType productType;
    public float count;

    public bool isNeedPutToExtraAddon;
    public ExtraAddonSpawn extraAddonSpawned;

    public bool isNeedPutAtConcreteStorage;
    public ItemStorage concreteItemStroage;

    private void Awake()
    {
        if (isNeedPutToExtraAddon)
        {
            extraAddonSpawned.OnSpawnItem += item =>
            {
                ItemStorage itemStorage = item.GetComponentInChildren<ItemStorage>();
                if (itemStorage)
                {
                    itemStorage.AddProduct(productType, count);
                }
            };
        }
    }

    private void Start()
    {
        if (isNeedPutAtConcreteStorage)
        {
            // Counts above 1 are split into whole units plus a remainder. For example, 2.5 gives
            // two AddProduct(…, 1) calls and then one of 0.5. A count of 1 or less, including
            // exactly 1, goes to the single call in the else branch.
            int countToInt = (int)count;
            if (count > 1)
            {
                for (int i = 0; i <  countToInt; i++)
                {
                    concreteItemStroage.AddProduct(productType, 1);
                }
                if (count > countToInt)
                    concreteItemStroage.AddProduct(productType, count - countToInt);
            }
            else
            {
                concreteItemStroage.AddProduct(productType, count);
            }
        }
    }
}
