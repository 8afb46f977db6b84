/*
 * Runs a mission as an ordered list of Task children. Each Step call starts the next task or,
 * after the last one, calls Victory. Task.Progress calls Step when a task's repeatAmount reaches
 * zero. The first Step also collects tasks, prepares the scene, grants gold and spawns the car,
 * addon, player position and extra addons. Victory shows the victory screen, shows an ad after a
 * delay, and updates unlock and tutorial progress.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Farming
{
    public class MultiMission : MonoBehaviour
    {
        /// <summary>
        /// If the list is empty at the first Step, it is filled from the child Task components in
        /// hierarchy order.
        /// </summary>
        public List<Task> tasks;
        public string missionName;
        public List<string> discription;
        public Task currentTask;

        public Transform carStartPosition;
        public Transform playerStartPosition; 
        public Transform addonStartPosition;
        /// <summary>
        /// The index of the task that Step starts next. It is incremented at the end of every Step,
        /// so after task 0 starts it holds 1.
        /// </summary>
        private int currentTaskId = 0;

        [HideInInspector]
        public Vehicle currentVehicle;
        [HideInInspector]
        public Item currentAddon;

        [Header("Spawned car fuel options:")]
        public bool isInfiniteFuel = true;
        [Range(0f, 1f)]
        public float startCarFuelAmount = 1f;

        [Header("Spawned car start items options:")]
        public bool isNeedSpawnCar = true;

        [Header("Spawned addon start item options")]
        public bool isNeedSpawnAddon = true;
        public int countItemsToPutToAddon = 1;

        private MissionController controller;
        public List<BuildingStage> StagesPoints;
        public List<Transform> activateOnStart;
        public List<Transform> deactivateOnStart;
        public bool putItemInCar;
        public ProductType itemsToPutInToCarAfterSpawn;
        public bool putItemInAddon;
        public ProductType itemsToPutInToAddon;

        [Header("Money")]
        public int moneyGrand;

        /// <summary>
        /// A temporary multicast action used only inside Step to call MissionInitialized once on
        /// each collected task.
        /// </summary>
        public Action TasksInitialized;

        private float adsDelay = 1f;
        private int missionIdToDailyReward = 2;
        private PlayerController playerController;
        private VehicleDataController vehicleDataController;

        public void Step()
        {


            // The handlers are subscribed, invoked together and then unsubscribed, so later
            // invocations reach none of them.
            if (tasks.Count == 0)
            {
                tasks = new List<Task>(GetComponentsInChildren<Task>());
                foreach (Task taskItem in tasks)
                {
                    TasksInitialized += taskItem.MissionInitialized;
                }
                TasksInitialized();
                foreach (Task taskItem in tasks)
                {
                    TasksInitialized -= taskItem.MissionInitialized;
                }
            }

            // This one-time scene setup runs only on the first Step.
            if (currentTaskId == 0)
            {
                var partsSetup = GetComponent<SetPartStartPos>();
                Debug.Log("Biba: " + partsSetup);
                if (partsSetup != null)
                {
                    partsSetup.Init();
                }

                // Default name example: when the DataController's currentMission is 0, the name
                // becomes "MISSION 1".
                if (missionName.Equals(string.Empty))
                {
                    missionName = "MISSION " + (MainController.instance.GetController<DataController>().currentMission + 1);
                }

                foreach (Transform t in activateOnStart)
                {
                    t.gameObject.SetActive(true);
                }

                foreach (Transform t in deactivateOnStart)
                {
                    // Missing or destroyed entries are skipped.
                    if (t)
                    {
                        t.gameObject.SetActive(false);
                    }
                }

                foreach (BuildingStage stageElement in StagesPoints)
                {
                    stageElement.buildingStages.SetStage(stageElement.stageId);
                    Debug.Log("Change stage");
                }

                if (GetComponent<AddLighting>())
                {
                    GetComponent<AddLighting>().AddLight();
                }

                // The gold reward is added when the mission starts, not on victory.
                MainController.instance.GetController<GoldController>().AddGold(moneyGrand);
            }

            // With 3 tasks, Steps 1 to 3 start tasks 0 to 2. The fourth Step, coming from the last
            // task's Progress, reaches Victory.
            if (isLast())
            {
                // currentTask still refers to the last task here, because it is not reassigned in
                // this branch.
                if (currentTask is TaskReach)
                {
                    MainController.instance.GetController<NavigationArrow>().OffArrow();
                }
                Victory();
            }
            else
            {
                // The navigation arrow from the previous task is turned off before the next task
                // starts.
                if (currentTaskId > 0)
                {
                    MainController.instance.GetController<NavigationArrow>().OffArrow();
                }
                currentTask = tasks[currentTaskId];
                playerController = MainController.instance.GetController<PlayerController>();
                vehicleDataController = MainController.instance.GetController<VehicleDataController>();
                // Spawning happens only for the first task. A first TaskReach spawns only the car.
                // A first TaskLookAt spawns nothing. Any other first task spawns the car and the
                // addon and moves the walking player.
                if (currentTaskId == 0)
                {
                    currentVehicle = null;
                    currentAddon = null;

                    /** Spawn first task auto car */
                    if (currentTask is TaskReach)
                    {
                        if (carStartPosition != null && isNeedSpawnCar)
                        {
                            currentVehicle = spawnCar(vehicleDataController);
                        }
                    }  else if (!(currentTask is TaskLookAt))
                    {
                        if (carStartPosition != null && isNeedSpawnCar)
                        {
                            currentVehicle = spawnCar(vehicleDataController);
                        }
                        if (addonStartPosition != null && isNeedSpawnAddon)
                        {
                            currentAddon = vehicleDataController.SpawnVehicleItemByType
                                (currentTask.addon, addonStartPosition.position, addonStartPosition.localEulerAngles);
                        }
                        if (playerStartPosition != null)
                        {
                            Player playerWalking = MainController.instance.GetController<PlayerController>().player_walking;
                            playerWalking.transform.position = playerStartPosition.transform.position;
                            playerWalking.transform.localEulerAngles = playerStartPosition.transform.localEulerAngles;
                        }
                    }

                    // The loop breaks after the first storage, so only the first ItemStorage found
                    // receives one product.
                    if (currentVehicle != null && putItemInCar)
                    {
                        ItemStorage[] carStorages = currentVehicle.GetComponentsInChildren<ItemStorage>();
                        foreach (ItemStorage storageItem in carStorages)
                        {
                            storageItem.AddProduct(itemsToPutInToCarAfterSpawn, 1);
                            break;
                        }
                    }
                    if (currentAddon != null && putItemInAddon)
                    {
                        ItemStorage itemStorage = currentAddon.GetComponentInChildren<ItemStorage>();
                        if (itemStorage != null)
                        {
                            // For example, a countItemsToPutToAddon of 3 makes three AddProduct(…,
                            // 1) calls.
                            for (int i = 0; i < countItemsToPutToAddon; i++)
                            {
                                itemStorage.AddProduct(itemsToPutInToAddon, 1);
                            }
                        }
                    }

                    // vehicleDataController is already assigned above, and SpawnExtraAddons relies
                    // on it.
                    SpawnExtraAddons();
                }
                // Init fires TaskStarted. Some subclasses also reset repeatAmount here.
                currentTask.Init();
            }

            currentTaskId++;
        }

        /// <summary>
        /// Spawns one item for every ExtraAddonSpawn in the children at that spawn's place.
        /// SetSpawnedItem then triggers the spawn's OnSpawnItem subscribers.
        /// </summary>
        private void SpawnExtraAddons()
        {
            ExtraAddonSpawn[] extraAddonsSpawns = GetComponentsInChildren<ExtraAddonSpawn>();
            foreach(ExtraAddonSpawn extraAddonsSpawnItem in extraAddonsSpawns)
            {
                extraAddonsSpawnItem.SetSpawnedItem(vehicleDataController.SpawnVehicleItemByType(extraAddonsSpawnItem.extraItemType,
                    extraAddonsSpawnItem.spawnPlace.position, extraAddonsSpawnItem.spawnPlace.localEulerAngles));
            }
        }

        /// <summary>
        /// Spawns the current task's car at carStartPosition and sets its fuel to a fraction of the
        /// maximum. For example, a maxAmount of 100 with startCarFuelAmount 0.25 gives 25. A result
        /// of 0 also removes the gasoline product.
        /// </summary>
        private Vehicle spawnCar(VehicleDataController vehicleDataController)
        {
            Vehicle spawnedVehicle = vehicleDataController.SpawnVehicleByType(currentTask.car, carStartPosition.position, carStartPosition.localEulerAngles);
            GasTank tank = null;
            if (spawnedVehicle != null)
            {
                tank = spawnedVehicle.GetComponentInChildren<GasTank>();
                tank.isInfinityFuel = isInfiniteFuel;
                tank.RestoreFullTank();
                tank.currentAmount = tank.maxAmount * startCarFuelAmount;
                if (tank.currentAmount == 0)
                {
                    tank.RemoveGasoilProduct();
                }
            }

            return spawnedVehicle;
        }

        /// <summary>
        /// True once currentTaskId has passed the last task index.
        /// </summary>
        bool isLast()
        {
            return currentTaskId >= tasks.Count;
        }

        void ShowAds()
        {
            GMHZ_Show.Instance.ShowNow();
        }

        /// <summary>
        /// The next level unlocks only when the mission just won equals levelUnloced and is not the
        /// last mission. For example, with 5 missions, levelUnloced 2 and currentMission 2,
        /// levelUnloced becomes 3 and is saved. Replaying an earlier level unlocks nothing.
        /// </summary>
        public void Victory()
        {
            Debug.Log("Victory");

            if (NavigationArrow.Instance)
            {
                NavigationArrow.Instance.gameObject.SetActive(false);
                NavigationArrow.Instance.targetPos = null;
            }

            MainController.instance.GetController<GUIController>().showScreen<ScreenVictory>();
            // The ad is shown adsDelay seconds (1 s) after the victory screen.
            Invoker.InvokeDelayed(ShowAds, adsDelay);
            if (MainController.instance.GetController<DataController>().levelUnloced < MainController.instance.GetController<MissionController>().missions.Count - 1
                && MainController.instance.GetController<DataController>().levelUnloced == MainController.instance.GetController<DataController>().currentMission)
            {
                MainController.instance.GetController<DataController>().levelUnloced++;
                MainController.instance.GetController<DataController>().Save();
                bool isTutorialComplete = PlayerPrefs.GetInt("isTutorialComplete") == 1 ? true : false;
                if (!isTutorialComplete)
                {
                    // While the tutorial is incomplete, the new unlocked level is also stored as
                    // the tutorial's current level.
                    PlayerPrefs.SetInt("tutorialCurrentLevel", MainController.instance.GetController<DataController>().levelUnloced);
                }
            }

            // Winning the final mission marks the tutorial as complete.
            if (MainController.instance.GetController<DataController>().currentMission == MainController.instance.GetController<MissionController>().missions.Count - 1)
            {
                bool isTutorialComplete = PlayerPrefs.GetInt("isTutorialComplete") == 1 ? true : false;
                if (!isTutorialComplete)
                {
                    isTutorialComplete = true;
                    PlayerPrefs.SetInt("isTutorialComplete", isTutorialComplete ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// Hides the navigation arrow and shows the lose screen.
        /// </summary>
        public void Lose()
        { 
            if (NavigationArrow.Instance)
            {
                NavigationArrow.Instance.gameObject.SetActive(false);
                NavigationArrow.Instance.targetPos = null;
            }
            MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();
        }

    }
}
