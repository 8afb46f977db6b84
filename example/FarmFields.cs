// The Farm scene's part for fields, the hired worker and notifications: one field group of three
// cells by the road's end and a meadow, the stage libraries for wheat and grass, the stage times, a
// plough and a seeder with their ray casters, the harvester's ray casters, the buy screen, the
// employee controller and the notification notifier.
using System.Collections.Generic;
using System.Linq;
using Farming;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Fills in the farming setup in order: product consumption, plant and field-object
        /// prefabs, stage libraries and timings, cell prefabs, the two field groups, the buy
        /// screen, the implements, the harvester, the hired worker and the notifier. The equipment
        /// list, the employee controller and the notifier are looked up in the scene first; the
        /// controller and the notifier are created only when missing.
        /// </summary>
        static partial void Fields()
        {
            // Wheat seeds and harvested wheat both get a consumption of 0.25; every other product
            // keeps its own.
            foreach (Product p in products)
                if (p.productType == ProductType.SeedsWheat || p.productType == ProductType.Wheat) p.consumption = 0.25f;

            // The crop library below uses the wheat plant, the meadow library uses the grass
            // plant, and the cut grass and the bale are the objects left by two of the grass
            // stages.
            Plant wheat = Engine.NewPrefab("WheatPlant").AddComponent<Plant>();
            wheat.type = Plant.PlantType.wheat;
            Plant grass = Engine.NewPrefab("GrassPlant").AddComponent<Plant>();
            grass.type = Plant.PlantType.grass;
            FieldObject cut = Engine.NewPrefab("CutGrass").AddComponent<FieldObject>();
            cut.fieldObjectType = FieldObject.FieldObjectType.cutedGrass;
            FieldObject bale = Engine.NewPrefab("Bale").AddComponent<FieldObject>();
            bale.fieldObjectType = FieldObject.FieldObjectType.bale;

            StageLibrary crops = ScriptableObject.CreateInstance<StageLibrary>();
            crops.fieldType = FieldType.Default;
            // Wheat goes through three stages in this order: loosen the soil, plant, harvest.
            crops.cultures = new List<Culture> { new Culture { plant = wheat,
                stages = new List<Stage.stageType> { Stage.stageType.LoosenSoil, Stage.stageType.plantWheat, Stage.stageType.harvestingWheat } } };
            ExtendedStageLibrary meadow = ScriptableObject.CreateInstance<ExtendedStageLibrary>();
            meadow.fieldType = FieldType.Grass;
            meadow.defaultFieldTexturePos = new Vector2(0f, 1f);
            // The grass culture has four stages. Cutting leaves cut-grass objects and baling
            // leaves bales, while planting and collecting the bales leave no object.
            meadow.cultures = new List<ExtendedCulture> { new ExtendedCulture { plant = grass, stages = new List<CultureStageData> {
                new CultureStageData { stage = Stage.stageType.plantGrass },
                new CultureStageData { stage = Stage.stageType.harvestingGrass, obj = cut },
                new CultureStageData { stage = Stage.stageType.makeBales, obj = bale },
                new CultureStageData { stage = Stage.stageType.harvestingBales } } } };
            // There is one library per field type, Default and Grass, which are the types given to
            // Field0 and Meadow0 below.
            fields.stageLibrarys = new SimpleStageLibrary[] { crops, meadow };

            // The time each stage waits before it comes (seconds); the harvest's is told by a notification.
            Build.Set(Build.Add<FieldData>("FieldData"), "stageData", new[]
            {
                new FieldStageData { stageType = Stage.stageType.LoosenSoil, timeBeforeStage = 20f },
                new FieldStageData { stageType = Stage.stageType.plantWheat, timeBeforeStage = 5f },
                new FieldStageData { stageType = Stage.stageType.harvestingWheat, timeBeforeStage = 60f, isNeedSendNotification = true },
                new FieldStageData { stageType = Stage.stageType.harvestingGrass, timeBeforeStage = 5f },
                new FieldStageData { stageType = Stage.stageType.makeBales, timeBeforeStage = 5f },
                new FieldStageData { stageType = Stage.stageType.harvestingBales, timeBeforeStage = 5f },
            });

            FieldCell cell = Engine.NewPrefab("FieldCell").AddComponent<FieldCell>();
            GrassFieldCell grassCell = Engine.NewPrefab("GrassFieldCell").AddComponent<GrassFieldCell>();
            grassCell.growTime = 5;
            foreach (FieldCell c in new[] { cell, grassCell })
            {
                // Cells sit on FieldLayer, the only layer in each ray caster's mask of 1 <<
                // FieldLayer, so the casters hit cells and nothing else.
                c.gameObject.layer = FieldLayer;
                c.gameObject.AddComponent<MeshFilter>();
                c.gameObject.AddComponent<MeshCollider>();
                c.gameObject.AddComponent<ChangeMeshUV>();
            }

            // The groups are built under an inactive parent, so Unity wakes each FieldGroup only
            // at SetActive(true), after its cost and its field have been assigned.
            GameObject groups = Build.Object("FieldGroups");
            groups.SetActive(false);
            // Field0 is three cells wide at (6, 0, 56) with a GoldCost of 1000; Meadow0 is one
            // grass cell at (20, 0, 56) with a GoldCost of 500.
            FieldGroup group = NewFieldGroup("FieldGroup0", groups.transform, 1000, NewField("Field0", cell, FieldType.Default, 3, new Vector3(6f, 0f, 56f)));
            FieldGroup meadows = NewFieldGroup("FieldGroup1", groups.transform, 500, NewField("Meadow0", grassCell, FieldType.Grass, 1, new Vector3(20f, 0f, 56f)));
            groups.SetActive(true);
            fields.Fields = new[] { group, meadows };

            ScreenBuyField buy = Build.Screen<ScreenBuyField>(gui.transform);
            buy.isPoppup = true;
            buy.titleText = Build.Text("BuyFieldTitle", Build.Canvas(buy));
            buy.messageText = Build.Text("BuyFieldMessage", Build.Canvas(buy));
            buy.costText = Build.Text("BuyFieldCost", Build.Canvas(buy));
            // The buy button calls the screen's OnBuyButton and the cancel button simply hides the
            // popup.
            Build.Button("BuyButton", Build.Canvas(buy), buy.OnBuyButton);
            Build.Button("CancelBuyButton", Build.Canvas(buy), buy.Hide);

            // The implements' ray casters: four across the plough, the seeder and the harvester's front.
            GameObject plough = vehicleData.vehiclesItemsPrefabs.First(i => i.name == "Plough");
            // First throws unless an item prefab is named exactly "Plough". The raycasters array
            // starts empty, and the four casters are then added as child objects.
            plough.AddComponent<RaycastsOwner>().raycasters = new FieldRayCaster[0];
            // No plant is passed, so the plough's casters get no Seeds component.
            RayCasters(plough, FieldRayCaster.FieldRayCasterType.Plow, null);
            // The seeder is an implement of type Plugs1, one of the two types the tractor's front
            // owner accepts.
            GameObject seeder = Implement("Seeder", ItemType.Plugs1);
            ItemStorage seeds = seeder.AddComponent<ItemStorage>();
            seeds.maxProductCount = 2;
            // The storage holds two, and FillStorageAtFirstRun is set to put one SeedsWheat into
            // it.
            FillStorageAtFirstRun fill = seeder.AddComponent<FillStorageAtFirstRun>();
            fill.type = ProductType.SeedsWheat;
            fill.count = 1;
            // The Seeder draws from that same storage with the Item interacter kind, while the
            // harvester below uses the Vehicle kind.
            Seeder sow = seeder.AddComponent<Seeder>();
            sow.interacterType = ItemStorageInteracterType.Item;
            sow.itemStorage = seeds;
            sow.raycasters = new FieldRayCaster[0];
            // Each of the seeder's four casters also carries Seeds pointing at the wheat plant
            // that the crop library grows.
            RayCasters(seeder, FieldRayCaster.FieldRayCasterType.Seeder, wheat);
            vehicleData.vehiclesItemsPrefabs = vehicleData.vehiclesItemsPrefabs.Append(seeder).ToArray();
            game.startItemTypes.Add(ItemType.Plugs1);
            // The list exists only if the driving part built it. When found, the Seeder entry is
            // appended as a new array; otherwise the list is left alone.
            VehiclesAndEquipmentData equipment = Object.FindObjectOfType<VehiclesAndEquipmentData>();
            if (equipment != null)
                Build.Set(equipment, "equipment", Build.Get<Equipment[]>(equipment, "equipment").Append(new Equipment { type = ItemType.Plugs1, name = "Seeder" }).ToArray());

            GameObject harvester = vehicleData.vehiclesPrefabs.First(c => c.GetComponent<Vehicle>().carType == CarType.Harvester);
            // Reuses a Harvester that the driving part added, found even if inactive. Failing
            // that, it adds one to the Storage child, which must then exist.
            Harvester reaper = harvester.GetComponentInChildren<Harvester>(true) ?? harvester.transform.Find("Storage").gameObject.AddComponent<Harvester>();
            reaper.interacterType = ItemStorageInteracterType.Vehicle;
            // The storage is read from the Harvester's own object, not added here, so it is null
            // when that object has no ItemStorage.
            reaper.itemStorage = reaper.GetComponent<ItemStorage>();
            reaper.raycasters = new FieldRayCaster[0];
            if (!harvester.GetComponent<SomeOwner>()) harvester.AddComponent<SomeOwner>();
            // The header: a field's trigger answers a car's second collider.
            BoxCollider header = Build.Add<BoxCollider>("Header", harvester.transform);
            // The header is 4 m wide and 1 m high and deep, centred 0.5 m up and 3 m ahead: the
            // same line at z = 3 where the cutters span x from -1.5 to 1.5.
            header.size = new Vector3(4f, 1f, 1f);
            header.center = new Vector3(0f, 0.5f, 3f);
            // Existing casters, inactive ones included, are reused in order. With one caster from
            // the driving part, index 0 reuses it and indexes 1 to 3 are new; casters beyond the
            // fourth are left unchanged.
            FieldRayCaster[] cutters = harvester.GetComponentsInChildren<FieldRayCaster>(true);
            for (int i = 0; i < 4; i++)
            {
                FieldRayCaster cutter = i < cutters.Length ? cutters[i] : Build.Add<FieldRayCaster>("FieldRayCaster" + i, harvester.transform);
                // i - 1.5 places the four cutters at x = -1.5, -0.5, 0.5 and 1.5: 1 m apart and 3
                // m across.
                RayCaster(cutter, FieldRayCaster.FieldRayCasterType.Harvester, new Vector3(i - 1.5f, 1f, 3f));
                cutter.possibleHarvestTypes = new List<FieldRayCaster.HarvesterType> { FieldRayCaster.HarvesterType.Wheet };
            }

            // The hired worker: started by a mission's TaskHireEmployee; its button on the control screens.
            EmployesController employees = Object.FindObjectOfType<EmployesController>() ?? Controller<EmployesController>(main);
            // Each of the three actions, plough, sow and harvest, costs 100 and carries the text
            // shown for it.
            Build.Set(employees, "employeeActionData", new[]
            {
                new EmployeeActionData { actionType = FieldRayCaster.FieldRayCasterType.Plow, cost = 100, actionText = "Plough the field" },
                new EmployeeActionData { actionType = FieldRayCaster.FieldRayCasterType.Seeder, cost = 100, actionText = "Sow the field" },
                new EmployeeActionData { actionType = FieldRayCaster.FieldRayCasterType.Harvester, cost = 100, actionText = "Harvest the field" },
            });
            // Free play has no such task: the scene readies the controller at its start.
            if (DataController.Instance.mode == DataController.GameMode.FREEPLAY)
                employees.Invoke(nameof(EmployesController.Initialize), 0f);

            // Runs only when the scene has no notifier. The notifier object stays inactive while
            // its prefab and infos are set, so Unity wakes the NotificationNotifier only at
            // SetActive(true), with both in place.
            if (Object.FindObjectOfType<NotificationNotifier>() == null)
            {
                GameObject noti = Engine.NewPrefab("Notification");
                // The notification prefab's GM_Notifications points at the ELANNotification on the
                // same object.
                noti.AddComponent<GM_Notifications>().notification = noti.AddComponent<ELANNotification>();
                GameObject notifierObject = Build.Object("NotificationNotifier");
                notifierObject.SetActive(false);
                NotificationNotifier notifier = notifierObject.AddComponent<NotificationNotifier>();
                Build.Set(notifier, "notiPrefab", noti);
                Build.Set(notifier, "notificationInfos", new[] { new NotificationInfo { type = NotificationType.fieldPlantGrown, title = "Harvest time", message = "Your crop has grown!" },
                    new NotificationInfo { type = NotificationType.priceAreRise, title = "Market", message = "[x] sells dear now!" } });
                notifierObject.SetActive(true);
            }
        }

        static FieldGroup NewFieldGroup(string name, Transform parent, int cost, Field field)
        {
            FieldGroup group = Build.Add<FieldGroup>(name, parent);
            group.GoldCost = cost;
            group.fields = new[] { field };
            // Passing true keeps the world position, so the field stays where NewField placed it.
            field.transform.SetParent(group.transform, true);
            return group;
        }

        // A field of cells of 2 m (one part each: the seeder sows a cell at its first touch), generated when the player comes within 10 m.
        // An implement's ray off the field hides the worker's button: Field0 is wider than the implements' 3 m.
        static Field NewField(string name, FieldCell cell, FieldType type, int width, Vector3 position)
        {
            // The field is created at the root and placed in the world; NewFieldGroup then
            // reparents it.
            Field field = Build.Add<Field>(name);
            field.transform.position = position;
            field.fieldCellPrefub = cell;
            field.fieldCell = new List<FieldCell>();
            field.fieldType = type;
            field.defaultFieldSize = new Vector2(1f, 1f);
            field.cellSizeCoef = 2f;
            field.autoFillProcentForCell = 1f;
            // FieldWidth and FieldHeight count cells, so Field0 is a single row of three 2 m
            // cells, 6 m across.
            field.FieldWidth = width;
            field.FieldHeight = 1;
            field.step = 1f;
            // GroundTerrain is a layer mask with only TerrainLayer's bit set.
            field.GroundTerrain = 1 << TerrainLayer;
            field.prefsName = name;
            field.Navigator = Build.Object("Navigator", field.transform);
            // The Navigator child starts inactive.
            field.Navigator.SetActive(false);
            return field;
        }

        /// <summary>
        /// Adds four casters named FieldRayCaster0 to FieldRayCaster3 as children of the implement,
        /// at z = 0 and across x from -1.5 to 1.5. Each gets Seeds only when a plant is given.
        /// </summary>
        static void RayCasters(GameObject implement, FieldRayCaster.FieldRayCasterType type, Plant plant)
        {
            for (int i = 0; i < 4; i++)
            {
                FieldRayCaster caster = Build.Add<FieldRayCaster>("FieldRayCaster" + i, implement.transform);
                RayCaster(caster, type, new Vector3(i - 1.5f, 1f, 0f));
                if (plant != null) caster.gameObject.AddComponent<Seeds>().plant = plant;
            }
        }

        /// <summary>
        /// Setup shared by every caster: the given kind, a Wheet harvest type, a mask hitting only
        /// FieldLayer, and a RayCastInterval of 0.1.
        /// </summary>
        static void RayCaster(FieldRayCaster caster, FieldRayCaster.FieldRayCasterType type, Vector3 position)
        {
            caster.transform.localPosition = position;
            caster.currentRayCaster = type;
            caster.currentHarvesterType = FieldRayCaster.HarvesterType.Wheet;
            caster.layerToHit = 1 << FieldLayer;
            caster.RayCastInterval = 0.1f;
        }
    }
}
