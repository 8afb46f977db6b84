using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class VehicleDataController : Farming.Controller
{
    /// <summary>
    /// A vehicle's index in this list is its id, which also keys its saved data and its gas tank.
    /// </summary>
    public List<Farming.Vehicle> vehicles = new List<Farming.Vehicle>();
    public List<Item> vehicleItems = new List<Item>();

    public GameObject[] vehiclesPrefabs;
    public GameObject[] vehiclesItemsPrefabs;

    public System.Action onDefaultStart;

    public System.Action OnSave;
    public System.Action OnLoad;

    public System.Action<PlayerObject> OnSpawnPlayerObject;
    public System.Action<Farming.Vehicle, int> OnAddVehicle;
    public System.Action<PlayerObject> OnAddPlayerObject;

    //Achivments car
    public System.Action allVehiclesBought;
    public System.Action<PlayerObject> vehicleBought;

    /// <summary>
    /// Hold one entry for each distinct non-starting type bought; the Calculate methods prune them
    /// after each add.
    /// </summary>
    public List<Farming.Vehicle> V = new List<Farming.Vehicle>();
    public List<Item> I = new List<Item>();

    public System.Action<PlayerObject> itemBought;

    /// <summary>
    /// Starting types read from GameController in Awake, which are left out of achievement counts.
    /// </summary>
    List<CarType> listOfCarTypes;
    List<ItemType> listOfItemTypes;

    /// <summary>
    /// newVehiclesStart and newItemsStart mark where the newly added entries begin; the isNew flags are cleared when
    /// the added type was already owned.
    /// </summary>
    int newVehiclesStart; int newItemsStart;
    bool isNewVehicle; bool isNewItem;
    /// <summary>
    /// Set while LoadData respawns the saved objects, which were counted when they were bought.
    /// </summary>
    bool isLoading;

    public System.Action<Item, int> OnAddItem;

    private void Awake()
    {
        listOfCarTypes = Farming.MainController.instance.GetController<GameController>().startCarTypes;
        listOfItemTypes = Farming.MainController.instance.GetController<GameController>().startItemTypes;
    }

    public void Initialize()
    {
        DillerShop[] dillerShops = FindObjectsOfType<DillerShop>();
        for (int i = 0; i < dillerShops.Length; i++)
        {
            dillerShops[i].OnBuyVehicle += AddVehicleToList;
            dillerShops[i].OnBuyVehicleItem += AddVehicleItemToList;
        }
    }

    public void InitLoad()
    {
        Initialize();
        LoadData();
    }

    public void DefaultStart()
    {
        if (onDefaultStart != null)
        {
            onDefaultStart();
        }
    }

    void OnApplicationFocus(bool isFocus)
    {
        if(!isFocus)
        {
            // Saves whenever the app loses focus, such as when it is sent to the background.
            Farming.MainController.instance.GetController<GameController>().Save();
        }
    }

    public int GetVehicleId(Farming.Vehicle vehicle)
    {
        // First throws InvalidOperationException when the vehicle is not in the list.
        return vehicles.IndexOf(vehicles.First(x => x == vehicle));
    }

    public Farming.Vehicle GetVehicleById(int id)
    {
        return vehicles[id];
    }

    public void SaveData()
    {
        // Keys are built from prefix, index and field; for example, vehicle 2's type goes under
        // "vehicles2carType" and its position x under "vehicles2positionx".
        PlayerPrefs.SetInt("vehiclesCount", vehicles.Count);
        for (int i = 0; i < vehicles.Count; i++)
        {
            PlayerPrefs.SetInt("vehicles" + i + "carType", (int)vehicles[i].carType);

            SetV3("vehicles" + i + "position", vehicles[i].transform.position);
            SetV3("vehicles" + i + "eulerAngles", vehicles[i].transform.eulerAngles);
        }

        PlayerPrefs.SetInt("vehicleItemsCount", vehicleItems.Count);
        for (int i = 0; i < vehicleItems.Count; i++)
        {
            PlayerPrefs.SetInt("vehicleItems" + i + "itemType", (int)vehicleItems[i].itemType);

            SetV3("vehicleItems" + i + "position", vehicleItems[i].transform.position);
            SetV3("vehicleItems" + i + "eulerAngles", vehicleItems[i].transform.eulerAngles);
        }

        PlayerPrefs.Save();
        if(OnSave != null)
        {
            OnSave();
        }
    }

    public void LoadData()
    {
        // GetInt returns 0 for a missing key, so a first run spawns nothing.
        int vehiclesCount = PlayerPrefs.GetInt("vehiclesCount");
        isLoading = true;
        for (int i = 0; i < vehiclesCount; i++)
        {
           // Spawning in saved order gives each vehicle its old index as id, as long as the list
           // starts empty, so its gas tank key matches the saved one.
           SpawnVehicleByType((CarType)PlayerPrefs.GetInt("vehicles" + i + "carType"), GetV3("vehicles" + i + "position"), GetV3("vehicles" + i + "eulerAngles"));
        }

        int vehicleItemsCount = PlayerPrefs.GetInt("vehicleItemsCount");
        for (int i = 0; i < vehicleItemsCount; i++)
        {
            SpawnVehicleItemByType((ItemType)PlayerPrefs.GetInt("vehicleItems" + i + "itemType"), GetV3("vehicleItems" + i + "position"), GetV3("vehicleItems" + i + "eulerAngles"));
        }
        isLoading = false;

        if (OnLoad != null)
        {
            OnLoad();
        }
    }

    public Farming.Vehicle SpawnVehicleByType(CarType carType, Vector3 position, Vector3 eulerAngles)
    {
        // Throws if no prefab carries the requested type.
        GameObject vehiclePrefab = vehiclesPrefabs.First(x => x.GetComponent<Farming.Vehicle>().carType == carType);
        GameObject vehicle = Instantiate(vehiclePrefab);
        vehicle.transform.position = Vector3.zero;

        if (OnSpawnPlayerObject != null)
            OnSpawnPlayerObject(vehicle.GetComponent<PlayerObject>());

        // The add events and the achievement check run before the object is moved to its saved
        // place.
        AddVehicleToList(vehicle.GetComponent<Farming.Vehicle>());

        SetSpawnPosition(vehicle.transform, position, eulerAngles);
        return vehicle.GetComponent<Farming.Vehicle>();
    }

    public Item SpawnVehicleItemByType(ItemType itemType, Vector3 position, Vector3 eulerAngles)
    {
        GameObject vehicleItemPrefab = vehiclesItemsPrefabs.First(x => x.GetComponent<Item>().itemType == itemType);
        GameObject vehicleItem = Instantiate(vehicleItemPrefab);
        vehicleItem.transform.position = Vector3.zero;

        if (OnSpawnPlayerObject != null)
            OnSpawnPlayerObject(vehicleItem.GetComponent<PlayerObject>());

        AddVehicleItemToList(vehicleItem.GetComponent<Item>());

        SetSpawnPosition(vehicleItem.transform, position, eulerAngles);
        return vehicleItem.GetComponent<Item>();
    }

    private void SetSpawnPosition(Transform spawnedTransform, Vector3 position, Vector3 eulerAngles)
    {
        spawnedTransform.position = position;
        spawnedTransform.eulerAngles = eulerAngles;
    }

    private void AddVehicleToList(Farming.Vehicle vehicle)
    {
        // vehicles.Count before the add equals the id the vehicle is about to get.
        if (OnAddVehicle != null)
            OnAddVehicle(vehicle, vehicles.Count);

        if (OnAddPlayerObject != null)
            OnAddPlayerObject(vehicle);

        vehicle.id = vehicles.Count;
        vehicles.Add(vehicle);

        // Ties the gas tank's saved state to the vehicle's index.
        vehicle.GetComponentInChildren<Farming.GasTank>().prefsKey = "vehicles" + vehicle.id + "GasTank";

        CheckAchievementVehicle(vehicle);
    }

    void CheckAchievementVehicle(Farming.Vehicle vehicle)
    {
        isNewVehicle = true;
        newVehiclesStart = V.Count;
        V.Add(vehicle);
        CalculateVehicle(V);
        if (isLoading) return;

        // Fires once the distinct non-starting types reach the prefab count minus the starting
        // types; with 10 prefabs and 3 starting types, that is when V holds 7.
        if (vehiclesPrefabs.Length - listOfCarTypes.Count <= V.Count)
        {
            if (allVehiclesBought != null)
            {
                allVehiclesBought();
            }
        }

        // Example: V holds [B]. Buying C gives newVehiclesStart 1 and V [B, C], and vehicleBought(C) fires.
        // Buying B again drops the duplicate and clears isNewVehicle, so nothing fires. A starting
        // type is removed at once, so the loop has no entries.
        if (isNewVehicle)
        {
            for (int i = newVehiclesStart; i < V.Count; i++)
            {
                if (vehicleBought != null)
                {
                    vehicleBought(V[i]);
                }
            }
        }

        isNewVehicle = false;
    }

    void CheckAchievementItem(Item item)
    {
        isNewItem = true;
        newItemsStart = I.Count;
        I.Add(item);
        CalculateItem(I);
        if (isLoading) return;

        if (isNewItem)
        {
            for (int i = newItemsStart; i < I.Count; i++)
            {
                if (itemBought != null)
                {
                    itemBought(I[i]);
                }

                // New items raise vehicleBought as well as itemBought.
                if (vehicleBought != null)
                {
                    vehicleBought(I[i]);
                }
            }
        }

        isNewItem = false;
    }

    void CalculateVehicle(List<Farming.Vehicle> list)
    {
        // The first pass removes every entry whose type is a starting type; the Count guard keeps
        // i in range after removals shrink the list.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < listOfCarTypes.Count; j++)
            {
                if (list.Count > 0 && list.Count > i)
                {
                    if (list[i].carType == listOfCarTypes[j])
                    {
                        list.Remove(list[i]);
                        j -= 1;
                    }
                }
            }
        }

        // The second pass keeps the first entry of each type: matchCount counts the matches of list[i],
        // and the second and later matches are removed, which marks the add as not new.
        for (int i = 0; i < list.Count; i++)
        {
            int matchCount = 0;
            for (int j = 0; j < list.Count; j++)
            {
                if (list.Count > 0 && list[i] && list[j] && list[i].carType == list[j].carType)
                {
                    matchCount += 1;
                    if (matchCount >= 2)
                    {
                        list.Remove(list[j]); j -= 1;
                        isNewVehicle = false;
                    }
                }
            }
        }
    }

    void CalculateItem(List<Item> list)
    {
        // Same two passes as CalculateVehicle, using item types and isNewItem.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < listOfItemTypes.Count; j++)
            {
                if (list.Count > 0 && list.Count > i)
                {
                    if (list[i].itemType == listOfItemTypes[j])
                    {
                        list.Remove(list[i]);
                        j -= 1;
                    }
                }
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            int matchCount = 0;
            for (int j = 0; j < list.Count; j++)
            {
                if (list.Count > 0 && list[i] && list[j] && list[i].itemType == list[j].itemType)
                {
                    matchCount += 1;
                    if (matchCount >= 2)
                    {
                        list.Remove(list[j]); j -= 1;
                        isNewItem = false;
                    }
                }
            }
        }
    }

    private void AddVehicleItemToList(Item vehicleItem)
    {
        if (OnAddItem != null)
            OnAddItem(vehicleItem, vehicleItems.Count);

        if (OnAddPlayerObject != null)
            OnAddPlayerObject(vehicleItem);

        // Items get no id here; OnAddItem receives the index they are about to take.
        vehicleItems.Add(vehicleItem);
        CheckAchievementItem(vehicleItem);
    }

    public static void SetV3(string key, Vector3 value)
    {
        // Stores the vector as three float keys with x, y and z suffixes.
        PlayerPrefs.SetFloat(key + "x", value.x);
        PlayerPrefs.SetFloat(key + "y", value.y);
        PlayerPrefs.SetFloat(key + "z", value.z);
        PlayerPrefs.Save();
    }

    public static Vector3 GetV3(string key)
    {
        // Missing keys read as 0, so a vector that was never saved comes back as zero.
        return new Vector3()
        {
            x = PlayerPrefs.GetFloat(key + "x"),
            y = PlayerPrefs.GetFloat(key + "y"),
            z = PlayerPrefs.GetFloat(key + "z")
        };
    }

    /// <summary>
    /// Run from the component's context menu in the inspector.
    /// </summary>
    [ContextMenu("ClearVehicleData")]
    void ClearVehicleData()
    {
        vehicles.Clear();
        vehicleItems.Clear();
        // DeleteAll wipes every PlayerPrefs key of the game, not just vehicle data, before the
        // counts are written back.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("vehiclesCount", vehicles.Count);
        PlayerPrefs.SetInt("vehicleItemsCount", vehicleItems.Count);
        PlayerPrefs.Save();
    }
}
