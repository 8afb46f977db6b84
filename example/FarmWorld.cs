// The Farm scene's parts for the tips, the map and the world around: traffic on a waypoint loop, a
// corral with animals, a train, the water, the map camera and the sounds. (The pause and restore
// screens are built with the missions and the driving.)
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Water;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Layer numbers for the traffic cars and the traffic waypoints. World names both layers,
        /// and the traffic controller's spawn mask is built from TrafficWaypointLayer.
        /// </summary>
        public const int TrafficLayer = 24, TrafficWaypointLayer = 25;

        /// <summary>
        /// Builds the Farm scene's world parts in a fixed order. The layers are named before any
        /// object is put on them. The walking screen's canvas is looked up once and handed to the
        /// tips and the map.
        /// </summary>
        static partial void World()
        {
            LayerMask.SetLayerName(TrafficLayer, "TrafficObject");
            LayerMask.SetLayerName(TrafficWaypointLayer, "TrafficWaypoint");
            // The canvas of the ScreenPlayerControl already in the scene is where Map puts its map
            // button.
            Transform walking = Build.Canvas(Object.FindObjectOfType<ScreenPlayerControl>());
            Tips(walking);
            Map(walking);
            Traffic();
            Corral();
            Surroundings();
        }

        /// <summary>
        /// Sets up two tip systems: popup tips that show when the player comes near a tractor or a
        /// plough, and periodic tips pushed over time through a panel with detail and skip buttons.
        /// </summary>
        static void Tips(Transform walking)
        {
            ScreenPoppupTip tipScreen = Build.Screen<ScreenPoppupTip>(gui.transform);
            tipScreen.isPoppup = true;
            Build.Set(tipScreen, "tipText", Build.Text("TipText", Build.Canvas(tipScreen)));
            // The OK button's only action is Hide on the tip screen.
            Build.Button("TipOkButton", Build.Canvas(tipScreen), tipScreen.Hide);
            PoppupTipsController poppups = Controller<PoppupTipsController>(main);
            // Each popup message is keyed by what the player is near: the first by car type, the
            // second by item type. These match the two prefabs that get tip zones below.
            Build.Set(poppups, "messages", new[]
            {
                new PoppupTipMessage { text = "A tractor pulls the implements: drive up to one and pick it up.",
                    property = new PoppupTipProperty { usageType = PoppupTipUsageType.Car, carType = CarType.John_Deere } },
                new PoppupTipMessage { text = "A plough prepares a field for sowing.",
                    property = new PoppupTipProperty { usageType = PoppupTipUsageType.Item, itemType = ItemType.Plugs0 } },
            });
            // The tip zones around the tractor and the plough.
            foreach (GameObject prefab in new[] { vehicleData.vehiclesPrefabs[0], vehicleData.vehiclesItemsPrefabs[0] })
            {
                // The 5 m trigger sphere is a child of the prefab itself, so every copy made from
                // that prefab carries its own tip zone.
                SphereCollider zone = Build.Add<SphereCollider>("TipZone", prefab.transform);
                zone.isTrigger = true;
                zone.radius = 5f;
                zone.gameObject.AddComponent<PoppupTipZone>();
            }

            PeriodicTipsController periodic = Controller<PeriodicTipsController>(main);
            // The one periodic message becomes due after five minutes. Its action type and its
            // SeederShop world object reference tie it to the seed shop mark built in Map.
            Build.Set(periodic, "messages", new[]
            {
                new PeriodicTipMessage { type = PeriodicTipMessageType.After5Min, shortText = "Buy seeds at the seed shop",
                    fullText = "Seeds are sold at the seed shop: it is marked on the map.", actionType = PeriodicTipActionTypes.GoToMap,
                    property = new TipProperty { referenceWorldObjectType = WorldObjectType.SeederShop }, actionWeight = PeriodicTipActionWeight.All },
            });
            // The pusher sits under main next to the controllers, but it is not added to main's
            // controller list.
            Build.Add<PeriodicTipsPusher>("PeriodicTipsPusher", main.transform);
            GameObject panel = Build.Object("PeriodicTipPanel", gui.transform);
            // The tip button component lives on the outer panel. Its text and its two buttons live
            // in the child TipsPanel, which the component is given by field name.
            PeriodicTipsButtonAtScreen tipButton = panel.AddComponent<PeriodicTipsButtonAtScreen>();
            GameObject tipsPanel = Build.Object("TipsPanel", panel.transform);
            Build.Set(tipButton, "tipsPanel", tipsPanel);
            Build.Set(tipButton, "tipText", Build.Text("PeriodicTipText", tipsPanel.transform));
            Build.Button("TipDetailButton", tipsPanel.transform, tipButton.OnTipDetailButtonClick);
            Build.Button("TipSkipButton", tipsPanel.transform, tipButton.OnTipSkipButtonClick);
        }

        static void Map(Transform walking)
        {
            // The map screen owns its camera as a child, and the camera stays inactive until the
            // screen switches it on.
            ScreenMap map = Build.Screen<ScreenMap>(gui.transform);
            map.mapCamera = Build.Add<Camera>("MapCamera", map.transform);
            // The camera sits 150 m straight above the origin, the centre of the traffic loop in
            // this file.
            map.mapCamera.transform.position = new Vector3(0f, 150f, 0f);
            map.mapCamera.gameObject.AddComponent<LookAtTarget>();
            map.mapCamera.gameObject.AddComponent<CullDistances>().distances = new float[32];
            map.mapCamera.gameObject.SetActive(false);
            // Closing first switches the camera state, then asks the GUI for the screen of the
            // current car.
            Build.Button("MapCloseButton", Build.Canvas(map), () => { map.switchCameraState(); gui.showScreenForCurrentCar(); });
            Button mapButton = Build.Button("MapButton", walking, null);
            // The map button is made with no handler of its own; its click goes to the MapButton
            // component added to the same object.
            mapButton.onClick.AddListener(mapButton.gameObject.AddComponent<MapButton>().OnClick);
            // The seed shop's mark on the map, which a periodic tip makes pulse.
            GameObject mark = Build.Object("SeedShopMark", map.transform);
            mark.AddComponent<WorldMapMarkIcon>().worldObjectType = WorldObjectType.SeederShop;
            // The mark scales to 1.5 over 0.5 s. With isSacleOnStart off it does not pulse when
            // the scene starts.
            ScaleObject scale = mark.AddComponent<ScaleObject>();
            scale.sclaebleTransform = mark.transform;
            scale.endScale = 1.5f;
            scale.duration = 0.5f;
            scale.isSacleOnStart = false;
        }

        // A square loop of waypoints some 70 m around the start, with a stop at one corner, and a
        // pooled traffic car.
        static void Traffic()
        {
            // The traffic car prefab is on TrafficLayer, has a 2 x 1.5 x 4 m box collider, and has
            // a Body child for its renderer.
            GameObject car = Engine.NewPrefab("TrafficCar");
            car.layer = TrafficLayer;
            car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4f);
            car.AddComponent<TrafficHidenObject>();
            Build.Add<MeshRenderer>("Body", car.transform);

            // Unity runs Awake as soon as a component is added to an active object. Keeping the
            // pool object inactive until the pools list is set means Awake reads the filled list
            // and makes the two cars only when the object is switched on.
            GameObject poolObject = Build.Object("ObjectPoolManager");
            poolObject.SetActive(false);
            Build.Set(poolObject.AddComponent<ObjectPoolManager>(), "pools", new List<ObjectPoolManager.Pool>
            {
                new ObjectPoolManager.Pool { name = "TrafficCar", prefab = car, initialCount = 2 },
            });
            poolObject.SetActive(true);

            // The four waypoints are the corners of a 100 m square centred on the origin. Each
            // corner is about 70.7 m from the centre, since sqrt(50² + 50²) ≈ 70.7.
            TraffickWaypoint[] points = new TraffickWaypoint[4];
            Vector3[] corners = { new Vector3(50f, 0f, 50f), new Vector3(50f, 0f, -50f), new Vector3(-50f, 0f, -50f), new Vector3(-50f, 0f, 50f) };
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Build.Add<TraffickWaypoint>("TrafficWaypoint" + i);
                points[i].gameObject.layer = TrafficWaypointLayer;
                points[i].gameObject.transform.position = corners[i];
                // Each waypoint gets a trigger sphere on the waypoint layer.
                points[i].gameObject.AddComponent<SphereCollider>().isTrigger = true;
            }
            // Each waypoint's only next point is the following corner. (i + 1) % 4 sends the last
            // corner, 3, back to 0, which closes the loop.
            for (int i = 0; i < points.Length; i++)
                points[i].possibleWaypoints = new[] { points[(i + 1) % points.Length] };
            // Cars stop for 2 s at corner 2, which is at (-50, 0, -50).
            points[2].isNeedStop = true;
            points[2].stopTime = 2f;

            TraffickController traffic = Controller<TraffickController>(main);
            traffic.traffickNames = new[] { "TrafficCar" };
            // 1 << 25 is a mask that holds only the waypoint layer, the layer the four waypoints
            // were put on.
            traffic.spawnPointsLayer = 1 << TrafficWaypointLayer;
            // Both the traffic controller and the hider are pointed at the walking player's
            // transform.
            traffic.target = players.player_walking.transform;
            TrafficHidenController hider = Build.Add<TrafficHidenController>("TrafficHidenController");
            hider.trafficControllers = new[] { traffic };
            hider.curActiveTransform = players.player_walking.transform;
        }

        /// <summary>
        /// Makes a corral at (30, 0, -30) that spawns three cows at start, with an item storage and
        /// an audio zone tied to it.
        /// </summary>
        static void Corral()
        {
            // The cow prefab carries a NavMeshAgent and an Animator.
            GameObject cow = Engine.NewPrefab("Cow");
            cow.AddComponent<NavMeshAgent>();
            cow.AddComponent<Animator>();
            AnimalSpawner spawner = Build.Add<AnimalSpawner>("Corral");
            spawner.transform.position = new Vector3(30f, 0f, -30f);
            spawner.spawnOnStart = true;
            spawner.listAnimalData.Add(new AnimalSpawner.AnimalData { count = 3, prefab = cow });

            // The storage and the audio zone are children of the spawner, so they sit at the
            // corral. The zone is given the storage by field name before Build.Fill runs on it.
            ItemStorage corralStorage = Build.Add<ItemStorage>("CorralStorage", spawner.transform);
            corralStorage.maxProductCount = 10;
            ItemStorageCorralAudioZone zone = Build.Add<ItemStorageCorralAudioZone>("CorralAudioZone", spawner.transform);
            Build.Set(zone, "corralItemStorage", corralStorage);
            Build.Fill(zone);
            // The AudioZoneController is only registered in main's list; nothing here keeps a
            // reference to it.
            Controller<AudioZoneController>(main);
        }

        static void Surroundings()
        {
            // AudioManager is fetched from main rather than created here.
            AudioManager audio = main.GetController<AudioManager>();
            // The clips are new AudioClip objects that carry only a name.
            audio.backgroundClips = new[] { new AudioClip { name = "menu_music" }, new AudioClip { name = "ingame_music" } };
            audio.clips = new[] { new AudioClip { name = "tap" }, new AudioClip { name = "buy_button" }, new AudioClip { name = "explosion" } };
            // The manager's other audio source is listed with distance 50 and volume 1.
            audio.distancedAudios = new[] { new DistancedAudioSource { audioSource = audio.otherAudioSource, distance = 50f, volume = 1f } };
            // The permanent source is a new TrainSound AudioSource under the manager, with a
            // maximum volume of 1.
            audio.permanentAuidoSources = new[] { new PermanentAudioSource { audioSource = Build.Add<AudioSource>("TrainSound", audio.transform), maxVolume = 1f } };

            // The train at (-80, 0, -100) has a Rigidbody on its root and one carriage Rigidbody
            // as a child, and its speed is 1.
            Train train = Build.Add<Train>("Train");
            train.transform.position = new Vector3(-80f, 0f, -100f);
            train.train = train.gameObject.AddComponent<Rigidbody>();
            train.carriages = new[] { Build.Add<Rigidbody>("Carriage", train.transform) };
            train.speed = 1f;
            train.horn = train.gameObject.AddComponent<AudioSource>();
            train.gameObject.AddComponent<ExamplePermanentAudio>();

            // The water object is made with PlanarReflection and WaterBase on it, placed at (80,
            // 0, 80), and given one WaterTile child.
            GameObject water = Build.Object("Water", null, typeof(PlanarReflection), typeof(WaterBase));
            water.transform.position = new Vector3(80f, 0f, 80f);
            Build.Add<WaterTile>("WaterTile", water.transform);
        }
    }
}
