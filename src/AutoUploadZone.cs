/*
 * Moves products between the player's current car and a zone storage when a car drives into this
 * trigger. Colliders of each car are tracked in innerColliders, so only the first collider of a
 * car starts transfers and only the last one leaving stops them. For each type in typeToAutoLoad,
 * ToUploadStorage moves that type from a car storage into storageToUpload, while
 * ToTemporaryStorage moves it from storageToUpload into a car storage with room. A momentary zone
 * moves one unit at once; otherwise a coroutine per type moves percentMove every delay seconds
 * until MoveProduct fails. Start must allocate the per-type arrays before any trigger event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Farming;
using System;
using System.Linq;

public class AutoUploadZone : MonoBehaviour
{
    /// <summary>
    /// Each entry gets its own transfer, and index i here matches index i of upload and
    /// uploadedStorage.
    /// </summary>
    public ProductType[] typeToAutoLoad;

    public ItemStorage storageToUpload;

    [Header("UploadParams")]
    public bool isWithoutRemainder;

    public UploadZoneType uploadZoneType;

    /// <summary>
    /// Amount passed to MoveProduct on each coroutine step of a non-momentary zone.
    /// </summary>
    public float percentMove;

    /// <summary>
    /// Seconds between coroutine steps, after a fixed first wait of one second.
    /// </summary>
    public float delay;

    /// <summary>
    /// Only read for momentary ToTemporaryStorage moves: a product at full percents must be in the
    /// zone before anything moves.
    /// </summary>
    public bool isNeedFullObject;

	/// <summary>
	/// True moves one unit per entry at once; false starts the stepped coroutine instead.
	/// </summary>
	public bool isMomentalUploadZone = true;

    //хранит коллайдеры машины, появившиеся в зоне
    private List<Collider> innerColliders = new List<Collider>();

    // One upload per product type of typeToAutoLoad, at the same index.
    private Coroutine[] upload;
    /// <summary>
    /// Car storage each coroutine was started with, so leaving the zone stops an upload only while
    /// it is still tied to the storage found on exit.
    /// </summary>
    private ItemStorage[] uploadedStorage;

    private void Start()
    {
        // Sized to typeToAutoLoad; a slot stays null until a non-momentary transfer for that type
        // starts.
        upload = new Coroutine[typeToAutoLoad.Length];
        uploadedStorage = new ItemStorage[typeToAutoLoad.Length];
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only solid colliders under a SomeOwner count; trigger colliders are ignored.
        if (!other.isTrigger && other.GetComponentInParent<SomeOwner>())
        {
            // The car is already in the zone if another of its colliders is.
            bool isCarInside = innerColliders.Exists(x => x && x.GetComponentInParent<SomeOwner>() == other.GetComponentInParent<SomeOwner>());
            // Added after the check so the new collider never matches itself, and every collider
            // of the car can be counted down on exit.
            innerColliders.Add(other);

            // Storages are always taken from the player's current car, and transfers start only
            // once per car entry.
            if (!isCarInside && MainController.instance.GetController<PlayerController>().currentCar != null)
            {
                for (int i = 0; i < typeToAutoLoad.Length; i++)
                {
                    switch (uploadZoneType)
                    {
                        case UploadZoneType.ToUploadStorage:                          
                            ItemStorage productStorage;
                            // Picks a car storage holding this type; the null check below skips
                            // the type when none is returned.
                            ItemStorage.FindStorageWithProduct(MainController.instance.GetController<PlayerController>()
                                .currentCar.GetComponentsInChildren<ItemStorage>(), typeToAutoLoad[i], out productStorage);

                            if (productStorage != null)
                            {
                                if (isMomentalUploadZone)
                                {
                                    bool canUpload = true;
                                    // A FoodMaker parent may refuse this type; without one the
                                    // unit is always allowed.
                                    if(GetComponentInParent<FoodMaker>())
                                    {
                                        canUpload = GetComponentInParent<FoodMaker>().IsCanUploadToStorage(typeToAutoLoad[i]);
                                    }
                                    if (canUpload)
                                    {
                                        // With a remainder, MoveProduct moves one unit; without,
                                        // both storages are adjusted by one directly, taking from
                                        // the car and adding to the zone.
                                        if (!isWithoutRemainder)
                                        {
                                            ItemStorage.MoveProduct(productStorage, storageToUpload, typeToAutoLoad[i], 1);
                                        }
                                        else
                                        {
                                            productStorage.AddProduct(typeToAutoLoad[i], -1);
                                            storageToUpload.AddProduct(typeToAutoLoad[i], 1);
                                        }
                                    }
                                }
                                else
                                {
                                    // Any earlier coroutine for this type is stopped first so one
                                    // slot never runs two transfers.
                                    if (upload[i] != null)
                                    {
                                        StopCoroutine(upload[i]);
                                    }
                                    uploadedStorage[i] = productStorage;
                                    upload[i] = StartCoroutine(UploadProduct(productStorage, storageToUpload, typeToAutoLoad[i]));
                                }
                            }

                            break;
                        case UploadZoneType.ToTemporaryStorage:
                            // Here the direction is reversed: the zone must already hold this
                            // type, and it is moved into the car.
                            if (storageToUpload.Contains(x => x.productType == typeToAutoLoad[i]))
                            {
                                // Any car storage that is not full is chosen, whatever products it
                                // already holds.
                                ItemStorage.FindNotFullStorage(MainController.instance.GetController<PlayerController>()
                                    .currentCar.GetComponentsInChildren<ItemStorage>(), out productStorage);
                                if(productStorage)
                                {
                                    if (isMomentalUploadZone)
                                    {
                                        bool canMove = false;
                                        if (isNeedFullObject)
                                        {
                                            // Needs the type present, some product in the zone at
                                            // percents 1, and room for the type in the car
                                            // storage.
                                            if (storageToUpload.Contains(x => x.productType == typeToAutoLoad[i])
                                                && storageToUpload.Contains(x => x.percents == 1) && ItemStorage.GetPossibilityToTake(productStorage, typeToAutoLoad[i]))
                                            {
                                                canMove = true;
                                            }
                                            else
                                            {
                                                // Only milk gets a message when the full-object
                                                // check fails.
                                                if (typeToAutoLoad[i] == ProductType.Milk)
                                                {
                                                    (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("Milking machine is not full yet");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            canMove = true;
                                        }
                                        if (canMove)
                                        {
                                            ItemStorage.MoveProduct(storageToUpload, productStorage, typeToAutoLoad[i], 1);
                                        }
                                    }
                                    else
                                    {
                                        if (upload[i] != null)
                                        {
                                            StopCoroutine(upload[i]);
                                        }
                                        uploadedStorage[i] = productStorage;
                                        upload[i] = StartCoroutine(UploadProduct(storageToUpload, productStorage, typeToAutoLoad[i]));
                                    }
                                }
                                else
                                {
                                    // No car storage had room; a message is shown only when the
                                    // current car is a milk truck.
                                    if (MainController.instance.GetController<PlayerController>().currentCar.GetComponent<Vehicle>().carType == CarType.MilkTruck)
                                    {
                                        (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("The milk tank is full, sell some milk to use it again");
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits one second, then moves percentMove per step with delay seconds between steps until
    /// MoveProduct returns false. Example: delay 0.5 with three successful moves and then a failed
    /// one ends the loop about 2.5 seconds after start.
    /// </summary>
    IEnumerator UploadProduct(ItemStorage startStorage, ItemStorage endStorage, ProductType productType)
    {
        yield return new WaitForSeconds(1f);
        while (ItemStorage.MoveProduct(startStorage, endStorage, productType, percentMove))
        {
            Debug.Log("one move done and wait next");
            yield return new WaitForSeconds(delay);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.isTrigger && other.GetComponentInParent<SomeOwner>())
        {
            // innerColliders holds colliders of every car, so Count reaches zero only once the
            // zone is empty of them all.
            innerColliders.Remove(other);
            if (!isMomentalUploadZone && innerColliders.Count == 0 && MainController.instance.GetController<PlayerController>().currentCar != null)
            {
                for (int i = 0; i < typeToAutoLoad.Length; i++)
                {
                    switch (uploadZoneType)
                    {
                        case UploadZoneType.ToUploadStorage:
                            ItemStorage productStorage;
                            ItemStorage.FindStorageWithProduct(MainController.instance.GetController<PlayerController>()
                                .currentCar.GetComponentsInChildren<ItemStorage>(), typeToAutoLoad[i], out productStorage);

                            if (productStorage != null)
                            {
                                // For uploads into the zone, the coroutine stops only if the car
                                // storage now holding the type is the one it started with.
                                if (productStorage == uploadedStorage[i])
                                {
                                    if (upload[i] != null)
                                    {
                                        StopCoroutine(upload[i]);
                                    }
                                }
                            }
                            break;
                        case UploadZoneType.ToTemporaryStorage:
                            // Transfers out of the zone stop without checking which car storage
                            // they feed.
                            if (upload[i] != null)
                            {
                                StopCoroutine(upload[i]);
                            }
                            break;
                    }
                }
            }
        }
    }

}
