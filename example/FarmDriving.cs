// The Farm scene's part for walking and vehicles, fuel, implements and trailers: the cars' owners
// and searchers, gas tank storages and camera points, a trailer, the gas station, the road
// waypoints, the restore points and fall zone, the labels and extra buttons of the control screens.
using System.Linq;
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the driving setup in a fixed order: the car prefabs, then the trailer and the
        /// equipment list, then the screens and buttons, then the objects placed in the world. The
        /// fields part later reuses the harvester's Harvester and this VehiclesAndEquipmentData,
        /// and copes if either is missing.
        /// </summary>
        static partial void Driving()
        {
            // Every car prefab gets the same fittings: its Body tagged Player, a storage on its
            // GasTank child that holds one product, and a camera point 3 m up and 8 m behind under
            // a new Cameras container. Transform.Find returns null for a missing child, so the
            // lines that follow would throw on any prefab without a Body or a GasTank.
            foreach (GameObject car in vehicleData.vehiclesPrefabs)
            {
                car.transform.Find("Body").tag = "Player";
                car.transform.Find("GasTank").gameObject.AddComponent<ItemStorage>().maxProductCount = 1;
                CamerasContainer cameras = Build.Add<CamerasContainer>("Cameras", car.transform);
                Build.Add<CameraPoint>("CameraPoint", cameras.transform).gameObject.transform.localPosition = new Vector3(0f, 3f, -8f);
            }
            // First throws InvalidOperationException when no prefab has the car type, so the
            // vehicle prefabs must include both a John_Deere and a Harvester.
            GameObject tractor = vehicleData.vehiclesPrefabs.First(c => c.GetComponent<Vehicle>().carType == CarType.John_Deere);
            MultiOwner multi = tractor.AddComponent<MultiOwner>();
            // The implement owner sits 4 m ahead on the tractor's local z axis and accepts only
            // Plugs0 and Plugs1, the types the equipment lists name Plough and Seeder.
            multi.itemOwner = Owner<ItemOwner>(tractor, 4f, ItemType.Plugs0, ItemType.Plugs1);
            // The trailer owner sits 4.5 m behind, on the side opposite the implements, and
            // accepts only the three trailer types.
            multi.trailerOwner = Owner<TrailerOwner>(tractor, -4.5f, ItemType.Trailer0, ItemType.Trailer1, ItemType.Trailer2);
            GameObject harvester = vehicleData.vehiclesPrefabs.First(c => c.GetComponent<Vehicle>().carType == CarType.Harvester);
            harvester.AddComponent<SomeOwner>();
            harvester.transform.Find("Storage").gameObject.AddComponent<Harvester>();
            // With includeInactive set, an existing inactive caster also counts, so a new one is
            // added only when the prefab has no caster at all.
            if (!harvester.GetComponentInChildren<FieldRayCaster>(true)) Build.Add<FieldRayCaster>("FieldRayCaster", harvester.transform);

            // The trailer is an implement of type Trailer0 that couples behind, with a joint and
            // storage for four products.
            GameObject trailer = Implement("Trailer", ItemType.Trailer0);
            trailer.GetComponent<Item>().itemRuleType = ItemRuleType.BackwardItem;
            trailer.AddComponent<ConfigurableJoint>();
            trailer.AddComponent<ItemStorage>().maxProductCount = 4;
            // Append and ToArray build a new array, so the field is reassigned rather than changed
            // in place.
            vehicleData.vehiclesItemsPrefabs = vehicleData.vehiclesItemsPrefabs.Append(trailer).ToArray();
            game.startItemTypes.Add(ItemType.Trailer0);

            // The list starts with the plough and the trailer and no vehicles; the fields part
            // appends the seeder when it finds this object.
            VehiclesAndEquipmentData equipment = Build.Add<VehiclesAndEquipmentData>("VehiclesAndEquipmentData");
            Build.Set(equipment, "vehicleDataController", vehicleData);
            Build.Set(equipment, "vehicles", new VehicleData[0]);
            Build.Set(equipment, "equipment", new[] { new Equipment { type = ItemType.Plugs0, name = "Plough" }, new Equipment { type = ItemType.Trailer0, name = "Trailer" } });

            ScreenRestoreDialog restore = Build.Screen<ScreenRestoreDialog>(gui.transform);
            restore.isPoppup = true;
            restore.messageText = Build.Text("RestoreMessage", Build.Canvas(restore));
            restore.confirmButton = Build.Button("RestoreYesButton", Build.Canvas(restore), null);
            restore.confirmButton.onClick.AddListener(restore.Hide);
            restore.refuseButton = Build.Button("RestoreNoButton", Build.Canvas(restore), null);

            // With includeInactive set, a hidden control screen is found too. Its enter, exit,
            // refill, pick-up, throw, trailer and add-on buttons are read below, so all of them
            // must already be assigned.
            ScreenControl screen = gui.GetComponentInChildren<ScreenControl>(true);
            Build.Text("EnterText", screen.enterButton.transform, "Enter");
            Build.Text("ExitText", screen.exitButton.transform, "Exit");
            Build.Text("RefillText", screen.refillButton.transform, "Refill");
            foreach (Button b in new[] { screen.pickUpButton, screen.throwButton, screen.addTrailer, screen.removeTrailer })
                Build.Set(b.gameObject.AddComponent<AttachDeacttachButton>(), "objectInfoText", Build.Text(b.name.Replace("Button", "") + "Text", b.transform));
            // SelectImportantCar has to sit on the same object as ScreenControl; if it is missing,
            // GetComponent returns null and this line throws.
            screen.activateAddon.onClick.AddListener(screen.GetComponent<SelectImportantCar>().ActivateDeactivateAddon);
            Build.Text("AddonText", screen.activateAddon.transform, "Activate");
            // The camera and reset buttons both go under carButtons. Each component is added to
            // its button's object, then hooked to that object's own Button.
            CameraButton camera = Build.Button("CameraButton", carButtons, null).gameObject.AddComponent<CameraButton>();
            camera.GetComponent<Button>().onClick.AddListener(camera.SwitchCameraMode);
            ResetPosition reset = Build.Button("ResetButton", carButtons, null).gameObject.AddComponent<ResetPosition>();
            reset.GetComponent<Button>().onClick.AddListener(reset.Reset);
            players.ThirdPersonCamera.gameObject.AddComponent<CameraAdjuster>().enabled = false;

            // A trigger box 8 by 4 by 8 m centred at (30, 0, 40), with the shop's enter-zone
            // component on the same object.
            GameObject station = Build.Object("GasStation", null, typeof(BoxCollider));
            station.transform.position = new Vector3(30f, 0f, 40f);
            station.GetComponent<BoxCollider>().size = new Vector3(8f, 4f, 8f);
            station.GetComponent<BoxCollider>().isTrigger = true;
            station.AddComponent<GasStationShopEnterZone>();

            // Two waypoints 30 m apart along z at x = -10, each listing only the other, so the
            // only way on from either one leads back to its partner.
            TraffickWaypoint w0 = Build.Add<TraffickWaypoint>("Waypoint0"), w1 = Build.Add<TraffickWaypoint>("Waypoint1");
            w0.gameObject.transform.position = new Vector3(-10f, 0f, 60f);
            w1.gameObject.transform.position = new Vector3(-10f, 0f, 90f);
            w0.possibleWaypoints = new[] { w1 };
            w1.possibleWaypoints = new[] { w0 };

            RestoreController restorer = Controller<RestoreController>(main);
            Transform point = Build.Object("RestorePoint", restorer.transform).transform;
            point.position = new Vector3(20f, 0f, 0f);
            restorer.restorePoints = new[] { point };
            // The box is centred 20 m below the origin and is 10 m tall, so it spans y from -25 to
            // -15 over 1000 by 1000 m; a body reaches it only after falling at least 15 m below y
            // = 0.
            GameObject fall = Build.Object("FallZone", null, typeof(BoxCollider), typeof(LoseTrigger));
            fall.transform.position = new Vector3(0f, -20f, 0f);
            fall.GetComponent<BoxCollider>().size = new Vector3(1000f, 10f, 1000f);
            fall.GetComponent<BoxCollider>().isTrigger = true;
        }

        // An owner child of the car at z along it, with its item anchor and its searching zone.
        static T Owner<T>(GameObject car, float z, params ItemType[] types) where T : SomeOwner
        {
            // The owner becomes a child of the car named after its type, for example "ItemOwner",
            // and is offset only along local z.
            T owner = Build.Add<T>(typeof(T).Name, car.transform);
            owner.transform.localPosition = new Vector3(0f, 0f, z);
            Transform anchor = Build.Object("ItemAnchor", owner.transform).transform;
            // The 2.5 m trigger sphere is centred on the owner, so on the tractor the search
            // covers 2.5 m around a point 4 m ahead or 4.5 m behind.
            SphereCollider zone = owner.gameObject.AddComponent<SphereCollider>();
            zone.isTrigger = true;
            zone.radius = 2.5f;
            ItemSearcher searcher = owner.gameObject.AddComponent<ItemSearcher>();
            searcher.someOwner = owner;
            // The searcher only looks for the given types; if none are passed, concretTypes is an
            // empty array.
            searcher.isLockedForConcretItems = true;
            searcher.concretTypes = types;
            // Only ItemOwner and TrailerOwner receive the anchor and the zone, each through its
            // own type test.
            if (owner is ItemOwner item) { item.ItemAnchor = anchor; item.interactZone = zone; }
            if (owner is TrailerOwner trailer) { trailer.ItemAnchor = anchor; trailer.interactZone = zone; }
            return owner;
        }
    }
}
