// The Farm scene: the controllers, the walking player and his cameras, the screens, the vehicle and
// implement prefabs, the starter lists and the barn's storages.
using System.Collections.Generic;
using System.Reflection;
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Layer indices named in Farm; the player's ground mask 1 &lt;&lt; 8 = 256 selects the
        /// Terrain layer alone.
        /// </summary>
        public const int TerrainLayer = 8, FieldLayer = 9;

        // What the parts of the Farm scene share while it is built.
        public static MainController main;
        public static GUIController gui;
        public static VehicleDataController vehicleData;
        public static ItemStorageDataController storageData;
        public static GameController game;
        public static PlayerController players;
        public static FieldsController fields;
        /// <summary>
        /// Static, so it outlives one build; Products clears it before adding, so building the
        /// scene twice does not double the list.
        /// </summary>
        public static readonly List<Product> products = new List<Product>();
        // The car buttons that every control screen shows.
        public static Transform carButtons;

        /// <summary>
        /// The controllers exist before anything is wired to them. Screens can run before Player
        /// because the enter button reads players.player_walking only when clicked. Construction
        /// runs after Screens and Vehicles, since it takes the enter button from an existing
        /// control screen and appends to the vehicle prefabs.
        /// </summary>
        static void Farm()
        {
            LayerMask.SetLayerName(TerrainLayer, "Terrain");
            LayerMask.SetLayerName(FieldLayer, "Field");
            main = Core(out gui);
            game = Controller<GameController>(main);
            vehicleData = Controller<VehicleDataController>(main);
            storageData = Controller<ItemStorageDataController>(main);
            // Private fields are set by name, as the inspector would; a wrong name throws
            // MissingFieldException.
            Build.Set(storageData, "vehicleDataController", vehicleData);
            players = Controller<PlayerController>(main);
            Controller<CraftController>(main);
            fields = Controller<FieldsController>(main);
            Build.Set(fields, "vehicleDataController", vehicleData);
            AudioManager audio = Controller<AudioManager>(main);
            // One AudioSource serves as all three sources.
            audio.otherAudioSource = audio.gameObject.AddComponent<AudioSource>();
            audio.backgroundAudioSource = audio.otherAudioSource;
            audio.bonusInGameAudioSource = audio.otherAudioSource;

            // The 1000 by 1 by 1000 box centred at y -0.5 has its top face at y 0, where the start
            // places lie. It is on the Terrain layer that the player's ground mask selects.
            GameObject ground = Build.Object("Ground", null, typeof(BoxCollider));
            ground.layer = TerrainLayer;
            ground.GetComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);
            ground.transform.position = new Vector3(0f, -0.5f, 0f);

            Products();
            Screens();
            Player();
            Vehicles();
            Barn();
            Driving();
            Fields();
            Shops();
            Production();
            Rewards();
            Missions();
            Construction();
            World();
        }

        // The parts of the Farm scene for each group of jobs, each in a file of its own.
        static partial void Driving();
        static partial void Fields();
        static partial void Shops();
        static partial void Production();
        static partial void Rewards();
        static partial void Missions();
        static partial void Construction();
        static partial void World();

        /// <summary>
        /// The buy cost goes through Build.Set rather than the initializer. The name is the enum
        /// name, for example "SeedsWheat", and each product is appended to the shared list.
        /// </summary>
        static Product NewProduct(ProductType type, int buyCost, int sellCost)
        {
            Product p = new Product { name = type.ToString(), productType = type, sellCost = sellCost, maxBoughtAmount = 100 };
            Build.Set(p, "buyCost", buyCost);
            products.Add(p);
            return p;
        }

        /// <summary>
        /// Wheat has buy cost 0 and sells for 120. ProductData gets an array copy of the list, so
        /// products added afterwards are not in it.
        /// </summary>
        static void Products()
        {
            products.Clear();
            NewProduct(ProductType.Gasoline, 100, 50);
            NewProduct(ProductType.SeedsWheat, 50, 20);
            NewProduct(ProductType.Wheat, 0, 120);
            NewProduct(ProductType.Fertilizer, 80, 30);
            ProductData data = Build.Add<ProductData>("ProductData");
            Build.Set(data, "vehicleDataController", vehicleData);
            Build.Set(data, "products", products.ToArray());
        }

        static void Screens()
        {
            Dialog(gui.transform);
            GoldScreen(gui.transform);
            // Fill puts a placeholder child under each empty reference of the messages screen.
            Build.Fill(Build.Screen<ScreenMessages>(gui.transform));
            ScreenPlayerControl walking = Build.Screen<ScreenPlayerControl>(gui.transform);
            // Only the walking screen starts with its canvas shown and as the active screen.
            walking.canvases[0].SetActive(true);
            gui.activeScreen = walking;
            // The lambda reads players.player_walking at click time, so the button can be built
            // before Player assigns the walking player.
            Button enter = Build.Button("EnterButton", Build.Canvas(walking), () => players.player_walking.EnterCar());
            // Two car types by two modes make four control screens. The first call creates the
            // shared car buttons, and the other three reuse them.
            foreach (CarType type in new[] { CarType.John_Deere, CarType.Harvester })
                foreach (ScreenControl.DrivingMode mode in new[] { ScreenControl.DrivingMode.DRIVEMODE, ScreenControl.DrivingMode.WORKMODE })
                    ControlScreen(type, mode, enter);

            GUIAchievementsMenu achievements = Build.Add<GUIAchievementsMenu>("AchievementsMenu", gui.transform);
            // The achievements menu starts inactive.
            achievements.gameObject.SetActive(false);
            achievements.achievementsContainer = Build.Object("Container", achievements.transform).transform;
            // The entry prefab's GUIAchievementEntry gets placeholder children for its empty
            // references.
            GameObject entry = Engine.NewPrefab("AchievementEntry");
            Build.Fill(entry.AddComponent<GUIAchievementEntry>());
            achievements.achievementEntryPrefab = entry;
            game.achievementMenu = achievements;
            game.achievementsData = ScriptableObject.CreateInstance<AchievementsData>();
        }

        // One control screen for each car type and driving mode. The game shows and hides the car
        // buttons of the first control screen it finds, so every control screen holds and shows that
        // one set, on a canvas they share, wired as the scene's inspector does.
        static ScreenControl ControlScreen(CarType type, ScreenControl.DrivingMode mode, Button enter)
        {
            // Looked up before this screen is made, so the first call gets null; the true argument
            // lets inactive objects count too.
            ScreenControl first = gui.GetComponentInChildren<ScreenControl>(true);
            ScreenControl screen = Build.Screen<ScreenControl>(gui.transform, "ScreenControl" + type + mode);
            screen.type = type;
            screen.ScreenMode = mode;
            SelectImportantCar select = screen.gameObject.AddComponent<SelectImportantCar>();
            if (first != null)
            {
                // GetFields without flags returns only public instance fields, so just the public
                // Button and Text references are copied, and each screen points at the same button
                // objects.
                foreach (FieldInfo f in typeof(ScreenControl).GetFields())
                    if (f.FieldType == typeof(Button) || f.FieldType == typeof(Text)) f.SetValue(screen, f.GetValue(first));
                // The shared buttons become this screen's second canvas, after its own canvas from
                // Build.Screen, so canvases[0] stays the screen's own.
                screen.canvases.Add(carButtons.gameObject);
                return screen;
            }
            // On the first call the car buttons sit directly under the GUI, hidden, and carButtons
            // keeps them for later screens.
            Transform canvas = carButtons = Build.Object("CarButtons", gui.transform).transform;
            canvas.gameObject.SetActive(false);
            screen.canvases.Add(canvas.gameObject);
            // The enter button is the one on the walking screen's canvas, not among the car
            // buttons.
            screen.enterButton = enter;
            screen.exitButton = Build.Button("ExitButton", canvas, () => players.player_walking.LeaveCar());
            screen.pickUpButton = Build.Button("PickUpButton", canvas, select.ShowPickUp);
            screen.throwButton = Build.Button("ThrowButton", canvas, select.ShowThrow);
            screen.addTrailer = Build.Button("AddTrailerButton", canvas, select.ShowAddTrailer);
            screen.removeTrailer = Build.Button("RemoveTrailerButton", canvas, select.ShowRemoveTrailer);
            screen.refillButton = Build.Button("RefillButton", canvas, select.RefillButtonClick);
            screen.toInventoryButton = Build.Button("ToInventoryButton", canvas, select.ToInventoryButtonClick);
            // Held in no field; other screens show it only because they share the car buttons
            // canvas.
            Build.Button("WorkModeButton", canvas, () => players.SwitchCarWorkingMode());
            screen.fuelLevelText = Build.Text("FuelText", canvas);
            // Fill runs after the explicit assignments, so only references still empty get
            // placeholders.
            Build.Fill(screen);
            screen.HideEverything();
            screen.ShowEmployeeButton(false);
            // The enter button on the walking canvas starts hidden.
            enter.gameObject.SetActive(false);
            return screen;
        }

        static void Player()
        {
            // Both cameras carry the MainCamera tag. The third-person one is made inactive below,
            // so Camera.main resolves to the first-person camera.
            Camera first = Build.Add<Camera>("FirstPersonCamera");
            first.tag = "MainCamera";
            Camera third = Build.Add<Camera>("ThirdPersonCamera");
            third.tag = "MainCamera";
            third.gameObject.AddComponent<RCCCarCamera>();
            // The orbit camera stays off until CameraButton turns to it and runs its Init.
            third.gameObject.AddComponent<RCCCameraOrbit>().enabled = false;
            third.gameObject.SetActive(false);
            players.FirstPersonCamera = first;
            players.ThirdPersonCamera = third;

            GameObject go = Build.Object("Player");
            // Kinematic, so physics does not move the player.
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<Footsteps.CharacterFootsteps>();
            go.AddComponent<CameraSwayer>().cameraSwayerTransform = first.transform;
            Player player = go.AddComponent<Player>();
            player.movementForce = 4f;
            player.rotationSpeed = 90f;
            // 1 << 8 = 256 selects only the Terrain layer.
            player.groundLayer = 1 << TerrainLayer;
            player.raycastLength = 0.2f;
            // A trigger sphere of radius 3 on the player object itself.
            player.interructZone = go.AddComponent<SphereCollider>();
            player.interructZone.isTrigger = true;
            player.interructZone.radius = 3f;
            // The 0.6 by 1.8 by 0.6 body box is a separate child named Body.
            Build.Add<BoxCollider>("Body", go.transform).size = new Vector3(0.6f, 1.8f, 0.6f);
            // worldPositionStays false puts the camera at the player's origin, and as a child it
            // follows the player.
            first.transform.SetParent(go.transform, false);
            players.player_walking = player;

            // The player starts at (0, 0, 5) and the vehicles at (0, 0, 20).
            game.playerStartPlace = Build.Object("PlayerStartPlace").transform;
            game.playerStartPlace.position = new Vector3(0f, 0f, 5f);
        }

        static void Vehicles()
        {
            List<GameObject> cars = new List<GameObject>
            {
                Car("Tractor", CarType.John_Deere),
                Car("Harvester", CarType.Harvester),
            };
            // Construction later appends its machines to this array, after these two.
            vehicleData.vehiclesPrefabs = cars.ToArray();
            vehicleData.vehiclesItemsPrefabs = new[] { Implement("Plough", ItemType.Plugs0) };
            game.startCarTypes = new List<CarType> { CarType.John_Deere, CarType.Harvester };
            game.startItemTypes = new List<ItemType> { ItemType.Plugs0 };
            game.vehiclesStartPlace = Build.Object("VehiclesStartPlace").transform;
            game.vehiclesStartPlace.position = new Vector3(0f, 0f, 20f);
            game.localDeltaPos = new Vector3(8f, 0f, 0f);
            game.countInOneLine = 2;
        }

        /// <summary>
        /// Each car prefab gets a Body box child, which the Tanker and DumpTruck builders find by
        /// that name, plus ItemTaker, GasTank and Storage children.
        /// </summary>
        public static GameObject Car(string name, CarType type)
        {
            GameObject go = Engine.NewPrefab(name);
            go.AddComponent<Rigidbody>();
            Build.Add<BoxCollider>("Body", go.transform).size = new Vector3(2.5f, 2f, 4f);
            go.AddComponent<Vehicle>().carType = type;
            go.AddComponent<RCCCarControllerV2>();
            go.AddComponent<RCCCarCameraConfig>().enabled = false;
            // The car controller's empty references get children named after its fields.
            Build.Fill(go.GetComponent<RCCCarControllerV2>());
            Build.Add<ItemTaker>("ItemTaker", go.transform);
            GasTank tank = Build.Add<GasTank>("GasTank", go.transform);
            tank.maxAmount = 100f;
            // The tank starts full, 100 of a maximum of 100.
            tank._currentAmount = 100f;
            tank.drainValue = 1f;
            tank.drainInterval = 1f;
            ItemStorage storage = Build.Add<ItemStorage>("Storage", go.transform);
            storage.maxProductCount = 4;
            return go;
        }

        public static GameObject Implement(string name, ItemType type)
        {
            GameObject go = Engine.NewPrefab(name);
            go.AddComponent<Rigidbody>();
            Build.Add<BoxCollider>("Body", go.transform).size = new Vector3(2f, 1f, 1.5f);
            Item item = go.AddComponent<Item>();
            item.itemType = type;
            // The pivot is the implement's own root transform.
            item.pivot = go.transform;
            return go;
        }

        static void Barn()
        {
            GameObject barn = Build.Object("Barn");
            // The barn stands 30 units along negative x.
            barn.transform.position = new Vector3(-30f, 0f, 0f);
            for (int i = 0; i < 2; i++)
            {
                ItemStorage storage = Build.Add<ItemStorage>("BarnStorage" + i, barn.transform);
                storage.maxProductCount = 10;
                // Two storages holding 10 each, saved under ids 0 and 1 with the same extraKey
                // "Barn".
                storageData.itemStorageDatas.Add(new ItemStorageSaveData { storage = storage, id = i, extraKey = "Barn" });
            }
            // Only the first barn storage gets a FillStorageAtFirstRun, set to SeedsWheat with
            // count 3.
            FillStorageAtFirstRun fill = storageData.itemStorageDatas[0].storage.gameObject.AddComponent<FillStorageAtFirstRun>();
            fill.type = ProductType.SeedsWheat;
            fill.count = 3;
        }
    }
}
