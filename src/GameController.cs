/*
 * Runs game startup in free-play mode. On the first start, tracked by the startVehicleAdded
 * PlayerPrefs key, it spawns starter vehicles and items in a grid, places the player and stocks
 * storage in debug builds. It then initializes vehicle data and first-run storage fillers. On
 * later starts it loads saved vehicles and player data. Crafting is initialized after either
 * branch, and the achievements menu in every mode. Save writes data only after initialization and
 * only in free play.
 */
using System.Collections.Generic;
using UnityEngine;
using Farming;

public class GameController : Controller
{
    /// <summary>
    /// This is set from whether the PlayerPrefs key exists, not from its stored value.
    /// </summary>
    bool startVehicleAdded = false;
    [Header("First start data")]
    public Transform playerStartPlace;
    public List<CarType> startCarTypes;
    public List<ItemType> startItemTypes;
    public Transform vehiclesStartPlace;
    public Vector3 localDeltaPos;
    [Space]
    [Header("Achieveemnts")]
    public AchievementsData achievementsData;
    public GUIAchievementsMenu achievementMenu;
    [Header("For Tests")]
    public List<ProductType> startProductTypes;
    [HideInInspector]
    public ForTestOnly[] forTests;
    /// <summary>
    /// Number of spawn slots in each row before AddStartVehicles starts a new row behind the first
    /// one.
    /// </summary>
    public int countInOneLine = 6;
    // Use this for initialization
    void Start()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
        {
            GMHZ_Show.Instance.ShowNow();

        }
        Initialize();
    }

    void Initialize()
    {
        if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY)
        {
            startVehicleAdded = PlayerPrefs.HasKey("startVehicleAdded");
            if (!startVehicleAdded)
            {
                AddStartVehicles();
                SetPlayerStartPlace();
                SetStartItemsToAmbar();
                // The key is written and saved to disk right after spawning, so every later start
                // takes the load branch.
                PlayerPrefs.SetInt("startVehicleAdded", 1);
                PlayerPrefs.Save();
                // This runs after spawning and player placement, so the starter vehicles already
                // exist when it is called.
                MainController.instance.GetController<VehicleDataController>().Initialize();
                if (Debug.isDebugBuild)
                {
                    InitTestFunctions();
                }
                InitFillStorageAtFirstRun();
                MainController.instance.GetController<VehicleDataController>().DefaultStart();
            }
            else {
                MainController.instance.GetController<VehicleDataController>().InitLoad();
                MainController.instance.GetController<PlayerController>().player_walking.LoadPlayerData();
            }
            MainController.instance.GetController<CraftController>().Init();
        }
        // This is set in every mode, but Save also checks for FREEPLAY, so tutorial sessions never
        // save.
        isAlreadyInitialize = true;
        achievementMenu.Init();
    }
    void AddStartVehicles()
    {
        int backwardlayers = 0;
        int count = 0;
        VehicleDataController vehicleDataController = MainController.instance.GetController<VehicleDataController>();
        for (int i = 0; i < startCarTypes.Count; i++)
        {
            // A slot's position is the start place plus localDeltaPos times count, moved back
            // along forward by localDeltaPos.x for each finished row. For example, with
            // countInOneLine 6 and localDeltaPos (4,0,0), the seventh vehicle has count 0 and row
            // 1, so it sits 4 units behind the start place.
            vehicleDataController.SpawnVehicleByType(startCarTypes[i], vehiclesStartPlace.position + localDeltaPos * count - vehiclesStartPlace.forward * localDeltaPos.x * backwardlayers, vehiclesStartPlace.eulerAngles);
            count++;
            if(count>= countInOneLine)
            {
                backwardlayers++;
                count = 0;
            }
        }
        // count and backwardlayers carry over from the vehicle loop, so items continue the same
        // grid right after the last vehicle.
        for (int i = 0; i < startItemTypes.Count; i++)
        {
            vehicleDataController.SpawnVehicleItemByType(startItemTypes[i], vehiclesStartPlace.position + localDeltaPos * count - vehiclesStartPlace.forward * localDeltaPos.x * backwardlayers, vehiclesStartPlace.eulerAngles);
            count++;
            if (count >= countInOneLine)
            {
                backwardlayers++;
                count = 0;
            }
        }
    }
    void SetPlayerStartPlace() {
        Transform playerTransform = MainController.instance.GetController<PlayerController>().player_walking.transform;
        playerTransform.position = playerStartPlace.position;
        playerTransform.rotation = playerStartPlace.rotation;    
    }
    public void Save() {
        if (isAlreadyInitialize && MainController.instance.GetController<DataController>().mode == DataController.GameMode.FREEPLAY) {
            MainController.instance.GetController<VehicleDataController>().SaveData();
            MainController.instance.GetController<PlayerController>().player_walking.SavePlayerData();
        }
    }
    bool isAlreadyInitialize = false;
    public void SetStartItemsToAmbar() {
        // Test products go only into itemStorageDatas[1], one unit each, and only in debug builds,
        // so that list must have at least two entries.
        if (Debug.isDebugBuild)
        {
            for (int i = 0; i < startProductTypes.Count; i++)
            {
                MainController.instance.GetController<ItemStorageDataController>().itemStorageDatas[1].storage.AddProduct(startProductTypes[i], 1f);
            }
        }
    }

    private void InitTestFunctions()
    {
        // FindObjectsOfType returns only active objects, so inactive ForTestOnly objects are not
        // initialized.
        forTests = FindObjectsOfType<ForTestOnly>();
        foreach (var forTest in forTests)
        {
            forTest.Init();
        }
    }
    void InitFillStorageAtFirstRun()
    {
        FillStorageAtFirstRun[] fillStoragesAtFirstRun = FindObjectsOfType<FillStorageAtFirstRun>();
        foreach (var fillStorageAtFirstRun in fillStoragesAtFirstRun)
        {
            fillStorageAtFirstRun.Init();
        }
    }
}
