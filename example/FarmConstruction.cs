// The Farm scene's construction work (J23): the construction machines, each with its control
// screens and scrollbars, and one mission per construction task kind with the zones it watches.
// The missions are appended to MissionController's list, after the missions the Missions() hook made.
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Each machine reuses an existing CarType value. All eight differ from each other and from
        /// John_Deere and Harvester, so every machine gets control screens of its own, and
        /// ConMission gives its mission's TaskEnterCar that type.
        /// </summary>
        public const CarType PileDriverType = CarType.Kirovec, TankerType = CarType.MilkTruck, ExcavatorType = CarType.LoaderFront,
            PumpType = CarType.Challanger_MT975B, DozerType = CarType.LoaderWheel, CraneType = CarType.BigBud747,
            WelderType = CarType.Case_Qudtrac, DumpTruckType = CarType.Jeep_Dodge;
        /// <summary>
        /// Named Concrete in Construction; the pump's mask 1 &lt;&lt; 10 = 1024 selects this layer,
        /// which the concrete zones are put on.
        /// </summary>
        public const int ConcreteLayer = 10;

        // The index of the first construction mission in MissionController.missions; each next
        // mission stands 60 units further along z from (200, 0, -300).
        public static int constructionFirstMission;

        /// <summary>
        /// Needs Screens and Vehicles to have run first. FindObjectOfType skips inactive objects,
        /// but control screen objects stay active, so one is found and supplies the enter button.
        /// </summary>
        static partial void Construction()
        {
            LayerMask.SetLayerName(ConcreteLayer, "Concrete");
            Button enter = Object.FindObjectOfType<ScreenControl>().enterButton;
            // The collection initializer copies the two farm cars first and then Adds the eight
            // machines in this order; each machine call also builds its two control screens.
            List<GameObject> cars = new List<GameObject>(vehicleData.vehiclesPrefabs)
            {
                PileDriver(enter), Tanker(enter), Excavator(enter), Pump(enter), Dozer(enter), Crane(enter), Welder(enter), DumpTruck(enter),
            };
            vehicleData.vehiclesPrefabs = cars.ToArray();

            // The missions' tasks watch the current mission, which only mission mode has.
            if (DataController.Instance.mode != DataController.GameMode.TUTORIAL) return;
            // Reuses the MissionController that Missions may have made, or creates one; its list
            // can still be null.
            MissionController missions = main.GetController<MissionController>() ?? Controller<MissionController>(main);
            if (missions.missions == null) missions.missions = new List<MultiMission>();
            // A NavigationArrow controller is created only when none exists.
            if (main.GetController<NavigationArrow>() == null) Controller<NavigationArrow>(main);
            // TaskLookAt drives the walking camera (Camera.main in mission mode) with the car camera.
            if (!players.FirstPersonCamera.GetComponent<RCCCameraOrbit>()) players.FirstPersonCamera.gameObject.AddComponent<RCCCameraOrbit>().enabled = false;
            // Each camera component is added disabled and only when missing, so running this again
            // adds no second copy.
            if (!players.FirstPersonCamera.GetComponent<RCCCarCamera>()) players.FirstPersonCamera.gameObject.AddComponent<RCCCarCamera>().enabled = false;
            // Recorded before appending, so mission k of the list below sits at index
            // constructionFirstMission + k.
            constructionFirstMission = missions.missions.Count;
            // Eleven missions from z -300 in steps of 60: Smooth, the fifth (k = 4), stands at
            // (200, 0, -60), and LookAt, the last (k = 10), at (200, 0, 300).
            Vector3 at = new Vector3(200f, 0f, -300f), step = new Vector3(0f, 0f, 60f);
            foreach (System.Func<Vector3, MultiMission> mission in new System.Func<Vector3, MultiMission>[]
                { DrillMission, FillHoleMission, FillMission, FillConcreteMission, SmoothMission, MoveInsideMission,
                  PlaceMission, WeldingMission, UnloadingMission, OnWrapMission, LookAtMission })
            {
                missions.missions.Add(mission(at));
                at += step;
            }
        }

        // A mission at a place: first the player enters the machine, then the construction task.
        static MultiMission ConMission(string name, Vector3 at, CarType? car)
        {
            // Each mission is a root object named after it, for example "DrillMission", and every
            // list it holds is replaced by an empty one.
            MultiMission m = Build.Add<MultiMission>(name + "Mission");
            m.transform.position = at;
            m.missionName = name;
            m.tasks = new List<Task>();
            m.discription = new List<string>();
            m.StagesPoints = new List<BuildingStage>();
            m.activateOnStart = new List<Transform>();
            m.deactivateOnStart = new List<Transform>();
            if (car != null)
            {
                // The car start is the mission's origin, and the player start is 3 units along its
                // x.
                m.carStartPosition = ConPlace("CarStart", m.transform, Vector3.zero);
                m.playerStartPosition = ConPlace("PlayerStart", m.transform, new Vector3(3f, 0f, 0f));
                // Created before the construction task, so TaskEnterCar is the mission's first
                // child. With no car, as for LookAt, there is neither a start place nor an enter
                // task.
                TaskEnterCar enter = Build.Add<TaskEnterCar>("TaskEnterCar", m.transform);
                enter.car = enter.carToCompliteQuest = car.Value;
            }
            return m;
        }

        /// <summary>
        /// The task object is a child of the mission, named after its type, such as "TaskDrill".
        /// </summary>
        static T ConTask<T>(MultiMission m) where T : Task => Build.Add<T>(typeof(T).Name, m.transform);

        static Transform ConPlace(string name, Transform parent, Vector3 local)
        {
            Transform t = Build.Object(name, parent).transform;
            // Set locally, so each place keeps its offset when the parent moves.
            t.localPosition = local;
            return t;
        }

        /// <summary>
        /// The collider is the only component on its own child object. A tag given here is set on
        /// that object and must be defined among the project's tags.
        /// </summary>
        static BoxCollider ConBox(string name, Transform parent, Vector3 local, Vector3 size, bool trigger, string tag = null)
        {
            BoxCollider box = Build.Add<BoxCollider>(name, parent);
            box.transform.localPosition = local;
            box.size = size;
            box.isTrigger = trigger;
            if (tag != null) box.tag = tag;
            return box;
        }

        /// <summary>
        /// Returns its argument so deactivation can be chained; components can still be added to
        /// the inactive object and referenced.
        /// </summary>
        static GameObject ConHidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        // The machine's screens: the drive and work screens of its car type, the work screen with a
        // spring-return scrollbar for each named lever.
        static Scrollbar[] MachineScreens(CarType type, Button enter, params string[] levers)
        {
            // Both screens reuse the car buttons built for the first control screen in Screens.
            ControlScreen(type, ScreenControl.DrivingMode.DRIVEMODE, enter);
            ScreenControl work = ControlScreen(type, ScreenControl.DrivingMode.WORKMODE, enter);
            Scrollbar[] bars = new Scrollbar[levers.Length];
            for (int i = 0; i < levers.Length; i++)
            {
                // Each lever is a scrollbar on the work screen's own canvas, starting at 0.5, the
                // middle. bars keeps the order of the names, which callers index, and no names
                // give an empty array, as for Tanker.
                bars[i] = Build.Add<Scrollbar>(levers[i], Build.Canvas(work));
                bars[i].value = 0.5f;
                bars[i].gameObject.AddComponent<ManipulatorScrollbar>();
            }
            return bars;
        }

        static VehicleController ConParts(GameObject go)
        {
            // With every part list empty, the vehicle has only the parts the caller adds
            // afterwards.
            VehicleController vc = go.AddComponent<VehicleController>();
            vc.isManual = true;
            vc.parts = new List<MovingPart>();
            vc.pistons = new List<Piston>();
            vc.oneDirectionParts = new List<PartAlwaysLookOneDirection>();
            vc.blades = new List<RotatingPart>();
            vc.movingParts = new List<MovingPartInSpace>();
            vc.pinpongMovingParts = new List<PinpongMovingPart>();
            return vc;
        }

        static void ConFill(Component c, params (string field, object value)[] values)
        {
            // Explicit values go in first, so Fill leaves them alone and gives placeholders only
            // to references still empty. A misspelt name throws MissingFieldException.
            foreach (var (field, value) in values) Build.Set(c, field, value);
            Build.Fill(c);
        }

        // Machines.

        static GameObject PileDriver(Button enter)
        {
            // bars[0], bars[1] and bars[2] follow the names here and become the drill, tube and
            // hook controls below.
            Scrollbar[] bars = MachineScreens(PileDriverType, enter, "DrillScrollbar", "TubeScrollbar", "PileHookScrollbar");
            GameObject go = Car("PileDriver", PileDriverType);
            Transform tower = ConPlace("Tower", go.transform, new Vector3(0f, 1f, 2f));
            // The mast sits 148 below the tower, so the drill at 150 and the tube at 151 end up 2
            // and 3 above the tower; both start at their maximum positions, 150 and 151.
            Transform mast = ConPlace("Mast", tower, new Vector3(0f, -148f, 0f));
            Transform drill = ConBox("Drill", mast, new Vector3(0f, 150f, 0f), Vector3.one, false, "Drill").transform;
            Transform tube = ConPlace("Tube", mast, new Vector3(0f, 151f, 0f));
            Transform tross = ConPlace("Tross", tower, new Vector3(0f, 3f, 0f));
            ConPlace("TrossEnd", tross, new Vector3(0f, -1f, 0f));
            // The deformer uses the drill as its tool.
            Build.Set(go.AddComponent<Deformer>(), "tool", drill);
            ConFill(go.AddComponent<PileDriverController>(), ("tower", tower), ("drill", drill), ("tube", tube), ("tross", tross),
                ("leftTrack", new Material()), ("rightTrack", new Material()), ("drillControls", bars[0]), ("tubeControls", bars[1]),
                ("hookCraneControl", bars[2]), ("minDrillPosition", 146f), ("maxDrillPosition", 150f), ("minTubePosition", 146f),
                ("maxTubePosition", 151f), ("maxTrosLength", 15f), ("speedTower", 30f), ("speedDrill", 2f), ("speedRotDrill", 90f),
                ("speedHook", 1f), ("speedMovTubing", 2f));
            return go;
        }

        static GameObject Tanker(Button enter)
        {
            // No levers, so the tanker's work screen has no scrollbars.
            MachineScreens(TankerType, enter);
            GameObject go = Car("Tanker", TankerType);
            Transform body = go.transform.Find("Body");
            // The Body box from Car is tagged Drainer, and the hidden Liquid object hangs under
            // it.
            body.tag = "Drainer";
            ConHidden(Build.Object("Liquid", body));
            return go;
        }

        static GameObject Excavator(Button enter)
        {
            Scrollbar[] bars = MachineScreens(ExcavatorType, enter, "HoleArmScrollbar", "SmallArmScrollbar", "ScoopScrollbar");
            GameObject go = Car("Excavator", ExcavatorType);
            // The arm chain is Tower, HoleArm, SmallArm, Scoop. With no rotation the scoop sits at
            // (5, 3, 0) from the excavator root: 1 + 2 up and 3 + 2 along x.
            Transform tower = ConPlace("Tower", go.transform, new Vector3(0f, 1f, 0f));
            Transform holeArm = ConPlace("HoleArm", tower, new Vector3(0f, 2f, 0f));
            Transform smallArm = ConPlace("SmallArm", holeArm, new Vector3(3f, 0f, 0f));
            BoxCollider scoop = ConBox("Scoop", smallArm, new Vector3(2f, 0f, 0f), Vector3.one, true);
            // The scoop's box is a trigger, and its Scoop component points back to that same
            // collider.
            scoop.gameObject.AddComponent<Scoop>().collider = scoop;
            // A hidden Ground object under the scoop, handed to the scoop controller.
            GameObject ground = ConHidden(Build.Object("Ground", scoop.transform));
            ScoopController scoopController = go.AddComponent<ScoopController>();
            // The scoop digs pointing down (its right axis 110..180 degrees from up) and empties held level or tipped up.
            ConFill(scoopController, ("scoop", scoop.gameObject), ("excavator", go.transform), ("ground", ground),
                ("minAngleToStartDigging", 110f), ("maxAngleToStartDigging", 180f), ("maxAngleToEmptyScoop", 100f));
            // The trigger on the scoop reaches the controller through its scoopController field.
            Build.Set(scoop.gameObject.AddComponent<ScoopTrigger>(), "scoopController", scoopController);
            Deformer deformer = go.AddComponent<Deformer>();
            Build.Set(deformer, "tool", scoop.transform);
            // The excavator's deformer uses the scoop as tool with radius 6.
            Build.Set(deformer, "radius", 6f);
            // The three bars go to the hole arm, small arm and scoop, in the order the lever names
            // were given.
            ConFill(go.AddComponent<ExcavatorController>(), ("tower", tower), ("holeArm", holeArm), ("smallArm", smallArm), ("scoop", scoop.transform),
                ("holeArmControls", bars[0]), ("smallArmControls", bars[1]), ("scoopControls", bars[2]), ("speedOfExcavator", 90f),
                ("speedOfArm", 20f), ("holeArmMinAngle", -40f), ("leftTrack", new Material()), ("rightTrack", new Material()));
            return go;
        }

        static GameObject Pump(Button enter)
        {
            // The pump's single lever's parent is the work screen's canvas, where the hose and
            // concrete buttons go too.
            Scrollbar armBar = MachineScreens(PumpType, enter, "PumpArmScrollbar")[0];
            Transform work = armBar.transform.parent;
            // Made without a listener; the listener is added once the component whose Click it
            // calls exists.
            ConcreteHoseButton hoseButton = Build.Button("HoseButton", work, null).gameObject.AddComponent<ConcreteHoseButton>();
            hoseButton.GetComponent<Button>().onClick.AddListener(hoseButton.Click);
            ConcreteSprayButton sprayButton = Build.Button("ConcreteButton", work, null).gameObject.AddComponent<ConcreteSprayButton>();
            sprayButton.GetComponent<Button>().onClick.AddListener(sprayButton.Click);

            GameObject go = Car("Pump", PumpType);
            Transform tower = ConPlace("Tower", go.transform, new Vector3(0f, 3f, 0f));
            Transform arm = ConPlace("Arm", tower, Vector3.zero);
            Transform hose = ConPlace("Hose", arm, new Vector3(6f, 0f, 0f));
            // HoseEnd hangs 1 below the hose, 6 along x from the arm, and carries the hidden
            // spray.
            Transform hoseEnd = ConPlace("HoseEnd", hose, new Vector3(0f, -1f, 0f));
            GameObject spray = ConHidden(Build.Object("ConcreteSpray", hoseEnd));
            // The single arm input is bound to the pump's scrollbar, on the x axis, with limits
            // -30 and 30.
            ArmInput armInput = new ArmInput { arm = arm, parent = tower, input = armBar, xRotAxis = true, minAngle = -30f, maxAngle = 30f, speed = 10f };
            // The mask value 1 << 10 = 1024 selects only the Concrete layer, the one
            // FillConcreteMission puts its zones on.
            ConFill(go.AddComponent<PumpController>(), ("tower", tower), ("concreteSpray", spray), ("concreteHose", hose), ("hoseEnd", hoseEnd),
                ("speedTower", 45f), ("speedHose", 5f), ("armsInputs", new[] { armInput }),
                ("objectOnConcreteLayer", (LayerMask)(1 << ConcreteLayer)));
            return go;
        }

        static GameObject Dozer(Button enter)
        {
            MachineScreens(DozerType, enter);
            GameObject go = Car("Dozer", DozerType);
            Transform pivot = ConPlace("BladePivot", go.transform, new Vector3(0f, 0.8f, 2f));
            Transform tip = ConPlace("BladeTip", pivot, new Vector3(0f, 0f, 2f));
            // The blade tip's conditionName "BladeDown" is the condition OnWrapMission sets on its
            // task.
            OnTuch touch = tip.gameObject.AddComponent<OnTuch>();
            touch.layerName = "Terrain";
            touch.conditionName = "BladeDown";
            Transform rammer = ConPlace("Rammer", go.transform, new Vector3(0f, 1f, -2f));
            VehicleController vc = ConParts(go);
            // The blade pivot turns on x between 0 and 22, under the input axis name
            // BladeVertical.
            vc.parts.Add(new MovingPart { part = pivot, speedAngle = 20f, current_axis = MovingPart.axisOfRotation.axis_x, isLimited = true,
                minAngle = 0f, maxAngle = 22f, limitCondition = 2f, InputAxesName = "BladeVertical", PartName = "Blade" });
            // The rammer starts at local y 1, inside its range of 0.5 to 1.5.
            vc.pinpongMovingParts.Add(new PinpongMovingPart { parts = new[] { rammer }, speed = 2f, current_axis = PinpongMovingPart.axisOfMove.axis_y,
                minPos = 0.5f, maxPos = 1.5f, InputAxesName = "Rammer", PartName = "Rammer" });
            return go;
        }

        static GameObject Crane(Button enter)
        {
            Scrollbar[] bars = MachineScreens(CraneType, enter, "BoomScrollbar", "TelescopeScrollbar", "HookScrollbar");
            GameObject go = Car("Crane", CraneType);
            Transform tower = ConPlace("Tower", go.transform, new Vector3(0f, 2f, 0f));
            Transform boom = ConPlace("Boom", tower, new Vector3(0f, 1f, 0f));
            Transform telescope = ConPlace("Telescope", boom, Vector3.zero);
            // The hook's tag "Hook" is the HookTag of the Place mission's attach zone.
            BoxCollider hook = ConBox("Hook", telescope, new Vector3(6f, -1f, 0f), new Vector3(0.5f, 0.5f, 0.5f), false, "Hook");
            hook.gameObject.AddComponent<Hook>().hookAnchor = ConPlace("HookAnchor", hook.transform, new Vector3(0f, -0.5f, 0f));
            // The tower goes in as a GameObject; telescopicArms and maxTelescopicLength each hold
            // one entry, the telescope and 3.
            ConFill(go.AddComponent<CraneController>(), ("tower", tower.gameObject), ("holeCrane", boom), ("telescopicArms", new[] { telescope }),
                ("maxTelescopicLength", new[] { 3f }), ("hook", hook.transform), ("holeCraneControl", bars[0]), ("smallCraneControl", bars[1]),
                ("hookCraneControl", bars[2]), ("minLiftingLength", -30f), ("speedOfVehicle", 45f), ("speedOfLifting", 10f),
                ("TrossBones", new Transform[0]));
            return go;
        }

        static GameObject Welder(Button enter)
        {
            MachineScreens(WelderType, enter);
            GameObject go = Car("Welder", WelderType);
            Transform arm = ConPlace("WelderArm", go.transform, new Vector3(0f, 2f, 0f));
            // The torch is tagged Welder; the hidden Liquid object and the Disc sit under it.
            Transform torch = ConBox("Torch", arm, new Vector3(3f, 0f, 0f), new Vector3(0.5f, 0.5f, 0.5f), false, "Welder").transform;
            ConHidden(Build.Object("Liquid", torch));
            Transform disc = ConPlace("Disc", torch, Vector3.zero);
            VehicleController vc = ConParts(go);
            vc.parts.Add(new MovingPart { part = arm, speedAngle = 30f, current_axis = MovingPart.axisOfRotation.axis_z, InputAxesName = "WelderArm" });
            // The disc is added as a rotating blade.
            vc.blades.Add(new RotatingPart { bladeName = "Disc", part = disc, speed = 10f, isRotating = true });
            return go;
        }

        static GameObject DumpTruck(Button enter)
        {
            MachineScreens(DumpTruckType, enter);
            GameObject go = Car("DumpTruck", DumpTruckType);
            // Tagged Truck, the TrackTag the Unloading mission's zone is given.
            go.transform.Find("Body").tag = "Truck";
            Transform bed = ConPlace("Bed", go.transform, new Vector3(0f, 1.5f, -2f));
            Transform ram = ConPlace("Ram", go.transform, new Vector3(0f, 1f, 0f));
            Transform ramEnd = ConPlace("RamEnd", bed, new Vector3(0f, 0f, 2f));
            // The bed turns on x from -50 to 0. The piston spans from the truck root to RamEnd,
            // which, as a child of the bed, follows it.
            VehicleController vc = ConParts(go);
            vc.parts.Add(new MovingPart { part = bed, speedAngle = 25f, current_axis = MovingPart.axisOfRotation.axis_x, isLimited = true,
                minAngle = -50f, maxAngle = 0f, limitCondition = 2f, InputAxesName = "TruckBed", PartName = "Track" });
            vc.pistons.Add(new Piston { pistonName = "BedRam", part = ram, pos1 = go.transform, pos2 = ramEnd, activePistonParts = new List<ActivePistonPart>() });
            return go;
        }

        // Missions, one per construction task kind.

        static MultiMission DrillMission(Vector3 at)
        {
            MultiMission m = ConMission("Drill", at, PileDriverType);
            // The hole is 2 ahead along z from the car start at the mission origin.
            ConTask<TaskDrill>(m).hole = NewHole(m.transform, new Vector3(0f, 0f, 2f));
            return m;
        }

        static Hole NewHole(Transform parent, Vector3 local)
        {
            Hole hole = Build.Add<Hole>("Hole", parent);
            hole.transform.localPosition = local;
            // The hole's marker objects all start hidden.
            hole.blackHole = ConHidden(Build.Object("BlackHole", hole.transform)).transform;
            hole.whiteHole = ConHidden(Build.Object("WhiteHole", hole.transform)).transform;
            hole.holeIndicator = ConHidden(Build.Object("HoleIndicator", hole.transform)).transform;
            // The drill zone has the Drill tag, like the pile driver's drill collider. It starts
            // hidden, as does the larger fill zone above it.
            hole.drillZone = ConBox("DrillZone", hole.transform, new Vector3(0f, -0.5f, 0f), new Vector3(2f, 1f, 2f), true).gameObject.AddComponent<DrillZoneEnter>();
            hole.drillZone.tag = "Drill";
            ConHidden(hole.drillZone.gameObject);
            hole.fillZone = ConHidden(ConBox("FillZone", hole.transform, new Vector3(0f, 0.5f, 0f), new Vector3(3f, 2f, 3f), true).gameObject).AddComponent<FillHoleZone>();
            hole.freeSpaceInZone = 3f;
            return hole;
        }

        static MultiMission FillHoleMission(Vector3 at)
        {
            MultiMission m = ConMission("FillHole", at, TankerType);
            // This hole is 12 ahead along z.
            ConTask<TaskFillHole>(m).hole = NewHole(m.transform, new Vector3(0f, 0f, 12f));
            return m;
        }

        static MultiMission FillMission(Vector3 at)
        {
            MultiMission m = ConMission("Fill", at, ExcavatorType);
            // The dirt pile is 4.5 along x, with its Dirt box tagged Ground and its DigZone tagged
            // CorrectZone.
            Transform pile = ConPlace("DirtPile", m.transform, new Vector3(4.5f, 0f, 0f));
            ConBox("Dirt", pile, new Vector3(0f, -0.5f, 0f), new Vector3(3f, 1f, 3f), true, "Ground");
            ConBox("DigZone", pile, Vector3.zero, new Vector3(3f, 3f, 3f), true, "CorrectZone");
            FillContainer container = Build.Add<FillContainer>("TruckContainer", m.transform);
            // The container stands 5 along negative x. Its two load points sit 1 above it, and its
            // hidden fill zone sits 4 above.
            container.transform.localPosition = new Vector3(-5f, 0f, 0f);
            container.content = new List<Transform> { ConPlace("Load0", container.transform, Vector3.up), ConPlace("Load1", container.transform, Vector3.up) };
            container.zone = ConBox("FillZone", container.transform, new Vector3(0f, 4f, 0f), new Vector3(2f, 2f, 2f), true);
            container.zone.gameObject.AddComponent<FillZoneTrigger>();
            ConHidden(container.zone.gameObject);
            ConTask<TaskFill>(m).container = container;
            return m;
        }

        static MultiMission FillConcreteMission(Vector3 at)
        {
            MultiMission m = ConMission("FillConcrete", at, PumpType);
            AsphaltZoneSpawner spawner = Build.Add<AsphaltZoneSpawner>("ConcreteZones", m.transform);
            // Two zones, 6 along x and 6 back along z.
            foreach (Vector3 local in new[] { new Vector3(6f, 0f, 0f), new Vector3(0f, 0f, -6f) })
            {
                BoxCollider zone = ConBox("ConcreteZone", spawner.transform, local, new Vector3(2f, 0.2f, 2f), false);
                // On the Concrete layer that the pump's mask selects; their renderers start
                // disabled.
                zone.gameObject.layer = ConcreteLayer;
                zone.gameObject.AddComponent<MeshRenderer>().enabled = false;
                zone.gameObject.AddComponent<AsphaltZoneToPump>().zoneModel = Build.Object("ZoneModel", zone.transform);
            }
            // The whole spawner, zones included, starts inactive.
            ConHidden(spawner.gameObject);
            TaskFillConcrete task = ConTask<TaskFillConcrete>(m);
            task.zoneSpawner = spawner;
            // minAmount equals the two zones made above.
            task.minAmount = 2;
            return m;
        }

        static MultiMission SmoothMission(Vector3 at)
        {
            MultiMission m = ConMission("Smooth", at, ExcavatorType);
            GroundSmooth piece = Build.Add<GroundSmooth>("GroundPiece", m.transform);
            piece.transform.localPosition = new Vector3(3.6f, 0f, 0f);
            piece.tag = "Ground";
            Vector3[] vertices = new Vector3[100];
            // A 10 by 10 grid: i % 10 gives the column and i / 10, an integer division, the row,
            // each step 1/3. For example, i = 37 gives column 7, row 3, so (0.83, 0.2, -0.5), and
            // the grid spans -1.5 to 1.5 on x and z.
            for (int i = 0; i < 100; i++) vertices[i] = new Vector3(-1.5f + i % 10 / 3f, 0.2f, -1.5f + i / 10 / 3f);
            // The mesh is given vertices only.
            piece.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices };
            BoxCollider box = piece.gameObject.AddComponent<BoxCollider>();
            // The trigger box spans y -2 to -1 under the piece, and the CorrectZone box spans y -3
            // to 1.
            box.center = new Vector3(0f, -1.5f, 0f);
            box.size = new Vector3(3f, 1f, 3f);
            box.isTrigger = true;
            piece.correctZone = ConBox("CorrectZone", piece.transform, new Vector3(0f, -1f, 0f), new Vector3(3f, 4f, 3f), true, "CorrectZone").transform;
            ConHidden(piece.gameObject);
            ConTask<TaskSmooth>(m).groundToSmooth = new List<GroundSmooth> { piece };
            return m;
        }

        static MultiMission MoveInsideMission(Vector3 at)
        {
            MultiMission m = ConMission("MoveInside", at, DozerType);
            TaskMoveInside task = ConTask<TaskMoveInside>(m);
            // The rock zone, 15 ahead along z, starts hidden. Its tagBiba is Rock, the tag on both
            // rocks.
            task.correctZone = ConHidden(ConBox("RockZone", m.transform, new Vector3(0f, 0.5f, 15f), new Vector3(4f, 2f, 4f), true).gameObject).AddComponent<EnterMoveZone>();
            task.correctZone.tagBiba = "Rock";
            task.rocks = new List<Transform>();
            // Rock1 and Rock2 sit at x -2 and 2, 6 ahead, hidden at the start.
            for (int i = 0; i < 2; i++)
                task.rocks.Add(ConHidden(ConBox("Rock" + (i + 1), m.transform, new Vector3(-2f + 4f * i, 0.5f, 6f), Vector3.one, false, "Rock").gameObject).transform);
            return m;
        }

        static MultiMission PlaceMission(Vector3 at)
        {
            MultiMission m = ConMission("Place", at, CraneType);
            GrabContainer container = Build.Add<GrabContainer>("Cargo", m.transform);
            // The cargo is at 5.8 along x and the place zone at -5.8, 11.6 apart.
            container.transform.localPosition = new Vector3(5.8f, 0.5f, 0f);
            ConBox("CargoBody", container.transform, Vector3.zero, Vector3.one, false, "Cargo");
            container.hookPosition = ConPlace("HookPosition", container.transform, new Vector3(0f, 0.5f, 0f));
            container.attach = ConHidden(ConBox("AttachZone", container.transform, new Vector3(0f, 0.5f, 0f), new Vector3(1.5f, 0.5f, 1.5f), true).gameObject).AddComponent<AttachZone>();
            // HookTag matches the crane hook's tag.
            container.attach.HookTag = "Hook";
            TaskPlace task = ConTask<TaskPlace>(m);
            task.container = container;
            task.zone = ConHidden(ConBox("PlaceZone", m.transform, new Vector3(-5.8f, 0.5f, 0f), new Vector3(2f, 2f, 2f), true).gameObject).AddComponent<PlaceZone>();
            // The place zone has the Cargo tag, the same as the cargo body.
            task.zone.tag = "Cargo";
            return m;
        }

        static MultiMission WeldingMission(Vector3 at)
        {
            MultiMission m = ConMission("Welding", at, WelderType);
            TaskWelding task = ConTask<TaskWelding>(m);
            // The welding zone is 2.6 along x, with needTimeToWeld 2.
            task.zone = ConHidden(ConBox("WeldingZone", m.transform, new Vector3(2.6f, 0.5f, 0f), new Vector3(1f, 1f, 1f), true).gameObject).AddComponent<WeldingZone>();
            task.zone.needTimeToWeld = 2f;
            return m;
        }

        static MultiMission UnloadingMission(Vector3 at)
        {
            MultiMission m = ConMission("Unloading", at, DumpTruckType);
            UnloadingZone zone = Build.Add<UnloadingZone>("UnloadingZone", m.transform);
            // The trigger zone is 15 ahead along z.
            zone.transform.localPosition = new Vector3(0f, 1f, 15f);
            BoxCollider box = zone.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(4f, 2f, 6f);
            box.isTrigger = true;
            zone.timeLeft = 2f;
            zone.TrackTag = "Truck";
            // The gravel heap starts hidden and is listed in gameObjectsToOn; the Gravel object
            // under TruckLoad stays active.
            zone.gameObjectsToOn = new List<Transform> { ConHidden(Build.Object("GravelHeap", m.transform)).transform };
            zone.container = Build.Add<EmptyContainer>("TruckLoad", m.transform);
            zone.container.content = new List<Transform> { Build.Object("Gravel", zone.container.transform).transform };
            ConTask<TaskUnloading>(m).unloadingZones = new List<UnloadingZone> { zone };
            return m;
        }

        static MultiMission OnWrapMission(Vector3 at)
        {
            MultiMission m = ConMission("OnWrap", at, DozerType);
            TaskOnWrap task = ConTask<TaskOnWrap>(m);
            // "BladeDown" is the conditionName given to the dozer's blade tip.
            task.condition = "BladeDown";
            task.state = true;
            return m;
        }

        static MultiMission LookAtMission(Vector3 at)
        {
            // With no car, the mission holds only its look task.
            MultiMission m = ConMission("LookAt", at, null);
            TaskLookAt task = ConTask<TaskLookAt>(m);
            Transform building = ConPlace("OldBuilding", m.transform, new Vector3(0f, 0f, 20f));
            // One camera setup: the building 20 ahead, one hidden explosion under it, with times 1
            // and 2.
            task.pointsToLook = new[]
            {
                new TaskLookAt.CameraSetup { target = building, explosions = new[] { ConHidden(Build.Object("Explosion", building)) },
                    timeBeforeExplosion = 1f, timeAfterExplosion = 2f },
            };
            return m;
        }
    }
}
