// The Farm scene's part for the wholesale market and production: the WholesaleController with the
// price ranges of three products, its chart screen and info button, the market's zone and sell
// dialog; a winery with one recipe and its upload zone, a milk farm with its zone, an egg farm and
// a pig farm with its feeder's zone, each stocked at the first run; the harvester starts with a
// grape box and wheat; a silo pit with a leveler and a silage loader for the tractor.
using System.Collections.Generic;
using System.Linq;
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static partial void Production()
        {
            // A type is only created when the list lacks it, so running this again adds no
            // duplicates. Types already in the list keep their own settings.
            foreach (ProductType type in new[] { ProductType.RedGrapesBox, ProductType.Sugar, ProductType.RedWineBox, ProductType.Cow,
                         ProductType.CowsFood, ProductType.Milk, ProductType.Chicken, ProductType.ChichensFood, ProductType.ChickenEggs,
                         ProductType.CrushedMass, ProductType.Silos, ProductType.Pig })
                if (!products.Any(p => p.productType == type)) NewProduct(type, 40, 60);
            // `??=` only replaces a null list, so images that a product already has are kept.
            foreach (Product p in products) p.possibleImages ??= new List<Sprite>();
            ProductData productData = Object.FindObjectOfType<ProductData>();
            // ToArray copies the list as it is now, so any product added to the list after this
            // line is not in ProductData's array.
            Build.Set(productData, "products", products.ToArray());

            Wholesale(productData);
            WholesaleMarketZone();

            // `First` throws if no vehicle prefab is a harvester. A prefab without a Vehicle
            // component throws when it is tested, because GetComponent returns null.
            GameObject harvester = vehicleData.vehiclesPrefabs.First(c => c.GetComponent<Vehicle>().carType == CarType.Harvester);
            // The harvester prefab must have a direct child named "Storage", or `.gameObject`
            // throws on the null that Find returns.
            GameObject bunker = harvester.transform.Find("Storage").gameObject;
            // Each call adds its own fill component, so the bunker gets two: one grape box and two
            // of wheat.
            FillAtFirstRun(bunker, ProductType.RedGrapesBox, 1);
            FillAtFirstRun(bunker, ProductType.Wheat, 2);

            // Each building has a fixed world position: the winery at (120,0,40), the milk farm at
            // (150,0,0), the egg farm at (150,0,40), the pig farm at (150,0,80) and the silo pit
            // at (60,0,40).
            Winery();
            MilkFarmBuilding();
            EggFarmBuilding();
            PigFarmBuilding();
            SiloPitBuilding();
        }

        // Prices walk every 900 s within each product's range by steps of about 1 % of the top price (at
        // 5 % the walk of 100 steps strayed far: a wine price of -261 was seen); 200 steps keep 100
        // ahead of now, so the rise notification 12 hours ahead has room.
        static void Wholesale(ProductData productData)
        {
            WholesaleController wholesale = Controller<WholesaleController>(main);
            // Each entry is the range one product's price may walk in. For example, wine spans
            // 200–500; with steps of about 5 (1 % of 500), the bottom and the top are about 60
            // steps apart.
            Build.Set(wholesale, "wholesaleProductDatas", new List<WholesaleProductData>
            {
                new WholesaleProductData { type = ProductType.Wheat, minSellCost = 80, maxSellcost = 200 },
                new WholesaleProductData { type = ProductType.Milk, minSellCost = 100, maxSellcost = 300 },
                new WholesaleProductData { type = ProductType.RedWineBox, minSellCost = 200, maxSellcost = 500 },
            });
            Build.Set(wholesale, "stepsCount", 200);
            Build.Set(wholesale, "productData", productData);
            WholesaleValueSetter setter = new WholesaleValueSetter();
            // There are two outcomes with the same chance value: one step down (-1) or one step up
            // (+1).
            Build.Set(setter, "datas", new[] { new ValueSetterData { value = -1, chance = 1f }, new ValueSetterData { value = 1, chance = 1f } });
            // This coefficient gives the step size, the fraction of the top price described above.
            Build.Set(setter, "modificatorCoeff", 0.01f);
            Build.Set(wholesale, "valueSetter", setter);

            NotificationNotifier notifier = Object.FindObjectOfType<NotificationNotifier>();
            // A notifier is built only when the scene has none. An existing notifier keeps its
            // prefab, and its info list is only extended below.
            if (!notifier)
            {
                notifier = Build.Add<NotificationNotifier>("NotificationNotifier");
                GameObject push = Engine.NewPrefab("Notification");
                // GM_Notifications and the ELANNotification it points to sit on the same prefab
                // object.
                push.AddComponent<GM_Notifications>().notification = push.AddComponent<ELANNotification>();
                Build.Set(notifier, "notiPrefab", push);
            }
            // A missing list is treated as empty. The price-rise entry is appended only when
            // absent, so repeated runs keep a single entry.
            NotificationInfo[] infos = Build.Get<NotificationInfo[]>(notifier, "notificationInfos") ?? new NotificationInfo[0];
            if (!infos.Any(i => i.type == NotificationType.priceAreRise))
                Build.Set(notifier, "notificationInfos", infos.Append(new NotificationInfo
                    { type = NotificationType.priceAreRise, title = "Market", message = "The price of [x] has risen!" }).ToArray());

            // The chart screen's own object is its canvas: showing it runs OnEnable, which draws.
            ScreenWholesaleInfo info = Build.Add<ScreenWholesaleInfo>("ScreenWholesaleInfo", gui.transform);
            // The screen lists its own object as its only canvas. It starts inactive, so it stays
            // hidden until the screen is shown.
            info.canvases.Add(info.gameObject);
            info.gameObject.SetActive(false);
            gui.screens.Add(info);
            Build.Set(info, "controllerWS", wholesale);
            // The chart is a child of the screen, so it is shown and hidden together with it. Its
            // lines are spawned from the LineRenderer prefab below and parented under the chart
            // itself.
            WholesaleDiagramDrawer drawer = Build.Add<WholesaleDiagramDrawer>("Chart", info.transform);
            GameObject line = Engine.NewPrefab("ChartLine");
            line.AddComponent<LineRenderer>();
            Build.Set(drawer, "linePrefab", line);
            Build.Set(drawer, "lineContainer", drawer.transform);
            Build.Set(drawer, "lineMaterial", new Material());
            Build.Set(info, "diagramDrawer", drawer);
            GameObject productButton = Engine.NewPrefab("WholesaleProductButton");
            productButton.AddComponent<Image>();
            WholesaleChangeProductButton change = productButton.AddComponent<WholesaleChangeProductButton>();
            productButton.AddComponent<WholesaleButtonName>();
            Build.Set(change, "changeButton", productButton.AddComponent<Button>());
            Build.Set(change, "productImage", productButton.GetComponent<Image>());
            Build.Set(info, "changeProductButtonPrefab", productButton);
            Build.Fill(info);
            // Closing goes back to whatever screen suits the car being driven, rather than to a
            // fixed screen.
            Build.Button("CloseWholesaleButton", info.transform, () => gui.showScreenForCurrentCar());

            // The `true` flag also finds the player-control screen while it is inactive, which it
            // may be while the scene is being built.
            Transform hud = Build.Canvas(gui.GetComponentInChildren<ScreenPlayerControl>(true));
            WholesaleInfoButton infoButton = Build.Add<WholesaleInfoButton>("WholesaleInfoButton", hud);
            infoButton.gameObject.AddComponent<Image>();
            // Pressing the HUD button calls the info button's OnClick.
            infoButton.gameObject.AddComponent<Button>().onClick.AddListener(infoButton.OnClick);
        }

        // The market: a car driving into its zone is offered the price of each kind of its goods.
        static void WholesaleMarketZone()
        {
            // The sell dialog is a popup. Its texts, image and three buttons all sit on one
            // canvas.
            ScreenSellDialog sell = Build.Screen<ScreenSellDialog>(gui.transform);
            sell.isPoppup = true;
            Transform canvas = Build.Canvas(sell);
            sell.titleText = Build.Text("SellTitle", canvas);
            sell.productNameText = Build.Text("SellProduct", canvas);
            sell.productSellCostText = Build.Text("SellCost", canvas);
            Button confirm = Build.Button("SellButton", canvas, () => { sell.Hide(); sell.OnConfirmButtonClick(); });
            Button refuse = Build.Button("NoSellButton", canvas, () => { sell.Hide(); sell.OnRefuseButtonClick(); });
            sell.confirmText = Build.Text("SellText", confirm.transform);
            sell.refuseText = Build.Text("NoSellText", refuse.transform);
            sell.AddBonusButton = Build.Button("BonusButton", canvas, sell.OnAddBonusButtonClick);
            sell.productImage = Build.Add<Image>("SellImage", canvas);

            GameObject market = Build.Object("WholesaleMarket");
            market.transform.position = new Vector3(120f, 0f, 0f);
            // The trigger box is 8×3×8 units, centred on the market at (120,0,0).
            BoxCollider box = market.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(8f, 3f, 8f);
            WholesaleMarket wm = market.AddComponent<WholesaleMarket>();
            wm.enterZone = market.AddComponent<ResoursesShopEnterZone>();
            // These are the same three products that have wholesale price ranges.
            wm.typesToAutoSell = new[] { ProductType.Wheat, ProductType.Milk, ProductType.RedWineBox };
        }

        // The winery turns a grape box and sugar into a box of wine; grapes come in by its zone.
        static void Winery()
        {
            GameObject go = CraftBuilding("Winery", new Vector3(120f, 0f, 40f), out ItemStorage input, out ItemStorage output);
            // The input starts with two sugar, out of the four places it holds. Sugar has no zone,
            // so after the first run it arrives only by other means.
            FillAtFirstRun(input.gameObject, ProductType.Sugar, 2);
            // The recipe is created in memory at run time and is not saved as an asset: one grape
            // box plus one sugar makes one wine box.
            Recipe recipe = ScriptableObject.CreateInstance<Recipe>();
            recipe.inputProductDatas = new[]
            {
                new RecipeProductData { productType = ProductType.RedGrapesBox, amount = 1f },
                new RecipeProductData { productType = ProductType.Sugar, amount = 1f },
            };
            recipe.outputProductData = new RecipeProductData { productType = ProductType.RedWineBox, amount = 1f };
            Winary winary = go.AddComponent<Winary>();
            Build.Set(winary, "inputStorages", new[] { input });
            Build.Set(winary, "outputStorage", output);
            Build.Set(winary, "recipes", new[] { recipe });

            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(8f, 3f, 8f);
            AutoUploadZone zone = go.AddComponent<AutoUploadZone>();
            zone.uploadZoneType = UploadZoneType.ToUploadStorage;
            // Only grape boxes are unloaded here, and they go straight into the input storage the
            // recipe reads from.
            zone.typeToAutoLoad = new[] { ProductType.RedGrapesBox };
            zone.storageToUpload = input;
        }

        // Two cows eat 0.1 of the food each second and give 0.25 of milk each; a car in its zone takes
        // a full can.
        static void MilkFarmBuilding()
        {
            GameObject go = CraftBuilding("MilkFarm", new Vector3(150f, 0f, 0f), out ItemStorage input, out ItemStorage output);
            // Two cows and one food are stocked at the first run. At 0.1 eaten each second, that
            // one food lasts about 10 s.
            FillAtFirstRun(input.gameObject, ProductType.Cow, 2);
            FillAtFirstRun(input.gameObject, ProductType.CowsFood, 1);
            MilkFarm farm = go.AddComponent<MilkFarm>();
            farm.timeToRemoveFood = 1f;
            farm.foodRemoveAmount = 0.1f;
            farm.foodToAddMilk = 0.1f;
            farm.milkForCow = 0.25f;
            Build.Set(farm, "inputStorages", new[] { input });
            Build.Set(farm, "outputStorage", output);
            // The list of recipes is empty rather than null.
            Build.Set(farm, "recipes", new Recipe[0]);

            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(8f, 3f, 8f);
            AutoUploadZone zone = go.AddComponent<AutoUploadZone>();
            zone.uploadZoneType = UploadZoneType.ToTemporaryStorage;
            zone.typeToAutoLoad = new[] { ProductType.Milk };
            // A car takes milk from the output only as a whole object, so a part-filled can stays.
            // The output holds two.
            zone.isNeedFullObject = true;
            zone.storageToUpload = output;
        }

        // A farm fed through incrementers: the input's food is eaten 0.1 every other second, and each
        // 0.2 eaten adds amount of the product to the output.
        static T FeedFarm<T>(string name, Vector3 position, ProductType food, ProductType product, float amount,
            out ItemStorage input, out ItemStorage output) where T : CraftPlaceUsageInrementers
        {
            // T must derive from CraftPlaceUsageInrementers, which carries the decrementers and
            // increment that are set below.
            GameObject go = CraftBuilding(name, position, out input, out output);
            ProductIncrementer eat = input.gameObject.AddComponent<ProductIncrementer>();
            eat.workType = food;
            eat.timeToMoveProduct = 1f;
            // The amount is negative, so this incrementer takes food out of the input.
            eat.moveProductAmount = -0.1f;
            ProductIncrementer add = output.gameObject.AddComponent<ProductIncrementer>();
            add.workType = product;
            // The output incrementer's interval is not set here, and each caller decides it. The
            // egg farm sets it to 1 s.
            add.moveProductAmount = amount;
            CraftStorageData feed = new CraftStorageData();
            Build.Set(feed, "incrementer", eat);
            // The threshold is negative to match the negative food amount: one portion is -0.2.
            // For example, one unit of feed is five portions, which at the egg farm's 0.5 would
            // come to 2.5 boxes of eggs; the output's two places cap what is held.
            Build.Set(feed, "enoughForCraft", -0.2f);
            T farm = go.AddComponent<T>();
            farm.decrementers = new[] { feed };
            farm.increment = add;
            Build.Set(farm, "inputStorages", new[] { input });
            Build.Set(farm, "outputStorage", output);
            Build.Set(farm, "recipes", new Recipe[0]);
            return farm;
        }

        // The hens lay half a box of eggs on each 0.2 of feed eaten.
        static void EggFarmBuilding()
        {
            // The output storage is not needed here and is discarded.
            EggFarm farm = FeedFarm<EggFarm>("EggFarm", new Vector3(150f, 0f, 40f), ProductType.ChichensFood, ProductType.ChickenEggs, 0.5f,
                out ItemStorage input, out ItemStorage _);
            farm.prefsKey = "eggFarm";
            // Only the egg farm sets this interval. The pig farm keeps the incrementer's default.
            farm.increment.timeToMoveProduct = 1f;
            FillAtFirstRun(input.gameObject, ProductType.ChichensFood, 1);
        }

        // The pigs' feeder mixes fodder and silage (stocked at the first run, or brought by a car into
        // its zone) into feed; while there are two or more pigs, each 0.2 of it eaten brings one more.
        static void PigFarmBuilding()
        {
            PigFarm farm = FeedFarm<PigFarm>("PigFarm", new Vector3(150f, 0f, 80f), ProductType.PigsFoodComplete, ProductType.Pig, 1f,
                out ItemStorage input, out ItemStorage output);
            farm.prefsKey = "pigFarm";
            // The output is raised from the default of two to six, so the pigs have room to
            // multiply.
            output.maxProductCount = 6;
            // The feeder reads the same input storage that the zone below fills and the
            // incrementer eats from.
            farm.gameObject.AddComponent<FoodMaker>().storage = input;
            FillAtFirstRun(input.gameObject, ProductType.PigsFood, 1);
            FillAtFirstRun(input.gameObject, ProductType.Silos, 1);
            // Two pigs are stocked at the first run, matching the two-pig minimum described above.
            FillAtFirstRun(output.gameObject, ProductType.Pig, 2);

            BoxCollider box = farm.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(8f, 3f, 8f);
            AutoUploadZone zone = farm.gameObject.AddComponent<AutoUploadZone>();
            zone.uploadZoneType = UploadZoneType.ToUploadStorage;
            zone.typeToAutoLoad = new[] { ProductType.PigsFood, ProductType.Silos };
            zone.storageToUpload = input;
        }

        // The silo pit: a one-cell field of its own stage library. The silage loader on the tractor's
        // front comes with crushed mass to unload at the pit's zone; a leveler levels it, it turns to
        // silage in 5 s, and the loader takes it out.
        static void SiloPitBuilding()
        {
            // Both silage products get a consumption of 1.
            foreach (Product p in products)
                if (p.productType == ProductType.CrushedMass || p.productType == ProductType.Silos) p.consumption = 1f;
            StageLibrary silage = ScriptableObject.CreateInstance<StageLibrary>();
            silage.fieldType = FieldType.Silos;
            // One culture whose five stages run in this order: fill with crushed mass, level it,
            // make silage, harvest it, end the harvest.
            silage.cultures = new List<Culture> { new Culture { stages = new List<Stage.stageType> { Stage.stageType.fillCrushedMass,
                Stage.stageType.equalizeCrushedMass, Stage.stageType.makeSilos, Stage.stageType.harvestingSilos, Stage.stageType.endHarvestSilos } } };
            // A null list counts as empty. The new library is appended, so existing field
            // libraries are kept.
            fields.stageLibrarys = (fields.stageLibrarys ?? new SimpleStageLibrary[0]).Append(silage).ToArray();

            GameObject go = CraftBuilding("SiloPit", new Vector3(60f, 0f, 40f), out ItemStorage input, out ItemStorage output);
            go.SetActive(false);
            FieldCell cell = Engine.NewPrefab("SiloCell").AddComponent<FieldCell>();
            // The cell is on FieldLayer, which is the layer the silo ray casters aim at.
            cell.gameObject.layer = FieldLayer;
            cell.gameObject.AddComponent<MeshFilter>();
            cell.gameObject.AddComponent<MeshCollider>();
            cell.gameObject.AddComponent<ChangeMeshUV>();
            Field field = Build.Add<Field>("SiloPitField", go.transform);
            field.fieldCellPrefub = cell;
            field.fieldCell = new List<FieldCell>();
            field.fieldType = FieldType.Silos;
            // The field is 1×1 cells with full auto-fill, so the whole pit is a single cell. Its
            // ground is looked up only on TerrainLayer.
            field.defaultFieldSize = new Vector2(1f, 1f);
            field.cellSizeCoef = 2f;
            field.autoFillProcentForCell = 1f;
            field.FieldWidth = 1;
            field.FieldHeight = 1;
            field.step = 1f;
            field.GroundTerrain = 1 << TerrainLayer;
            field.prefsName = "SiloPitField";
            field.playerStartGeneration = false;
            field.isPurchased = true;
            field.Navigator = Build.Object("Navigator", field.transform);

            GameObject zoneObject = Build.Object("SiloPitZone", go.transform);
            // The position is set after parenting, so it is in world space: 10 units from the
            // pit's centre along z.
            zoneObject.transform.position = new Vector3(60f, 0f, 30f);
            BoxCollider box = zoneObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // This trigger is 6×3×6, smaller than the other buildings' 8×3×8 zones.
            box.size = new Vector3(6f, 3f, 6f);
            SiloPit pit = go.AddComponent<SiloPit>();
            pit.enterZone = zoneObject.AddComponent<EnterZone>();
            pit.silosZoneField = field;
            pit.fillAmountTextMesh = go.AddComponent<TextMesh>();
            Build.Set(pit, "inputStorages", new[] { input });
            Build.Set(pit, "outputStorage", output);
            Build.Set(pit, "recipes", new Recipe[0]);
            go.SetActive(true);

            GameObject leveler = Implement("Leveler", ItemType.Leveler);
            // An empty array of raycasters is set here instead of null. The leveler's four casters
            // are added next, as children.
            leveler.AddComponent<RaycastsOwner>().raycasters = new FieldRayCaster[0];
            SiloCasters(leveler, FieldRayCaster.FieldRayCasterType.Leveler);
            GameObject loader = Implement("SilageLoader", ItemType.ZhatkaSilos);
            // The loader carries its own small bunker. It holds two items and starts with one
            // crushed mass, which is then unloaded at the pit.
            Harvester take = Build.Add<Harvester>("Bunker", loader.transform);
            take.interacterType = ItemStorageInteracterType.Item;
            take.itemStorage = take.gameObject.AddComponent<ItemStorage>();
            take.itemStorage.maxProductCount = 2;
            take.raycasters = new FieldRayCaster[0];
            FillAtFirstRun(take.gameObject, ProductType.CrushedMass, 1);
            SiloCasters(loader, FieldRayCaster.FieldRayCasterType.Harvester);
            // Both implements become equipment prefabs, and both are also given at the start of a
            // game.
            vehicleData.vehiclesItemsPrefabs = vehicleData.vehiclesItemsPrefabs.Append(leveler).Append(loader).ToArray();
            game.startItemTypes.AddRange(new[] { ItemType.Leveler, ItemType.ZhatkaSilos });
            GameObject tractor = vehicleData.vehiclesPrefabs.First(c => c.GetComponent<Vehicle>().carType == CarType.John_Deere);
            // The search includes inactive children. The ItemSearcher must be on the same object
            // as the tractor's first ItemOwner.
            ItemSearcher front = tractor.GetComponentInChildren<ItemOwner>(true).GetComponent<ItemSearcher>();
            // Appending keeps the tractor's existing types, but it throws if concretTypes is null.
            front.concretTypes = front.concretTypes.Concat(new[] { ItemType.Leveler, ItemType.ZhatkaSilos }).ToArray();
            VehiclesAndEquipmentData equipment = Object.FindObjectOfType<VehiclesAndEquipmentData>();
            // The names given here are the ones shown for the two implements.
            Build.Set(equipment, "equipment", Build.Get<Equipment[]>(equipment, "equipment").Concat(new[] {
                new Equipment { type = ItemType.Leveler, name = "Leveler" }, new Equipment { type = ItemType.ZhatkaSilos, name = "Silage loader" } }).ToArray());
        }

        /// <summary>
        /// Adds four ray casters that work only on silage, in a row across the implement.
        /// </summary>
        static void SiloCasters(GameObject implement, FieldRayCaster.FieldRayCasterType type)
        {
            for (int i = 0; i < 4; i++)
            {
                FieldRayCaster caster = Build.Add<FieldRayCaster>("FieldRayCaster" + i, implement.transform);
                // x = i - 1.5 gives -1.5, -0.5, 0.5 and 1.5: a row 3 units wide, centred on the
                // implement and 1 unit up.
                caster.transform.localPosition = new Vector3(i - 1.5f, 1f, 0f);
                caster.currentRayCaster = type;
                caster.currentHarvesterType = FieldRayCaster.HarvesterType.Silos;
                caster.possibleHarvestTypes = new List<FieldRayCaster.HarvesterType> { FieldRayCaster.HarvesterType.Silos };
                // The mask contains only FieldLayer, the silo cell's layer, so the rays ignore
                // other layers.
                caster.layerToHit = 1 << FieldLayer;
                // Each caster casts every 0.1 s.
                caster.RayCastInterval = 0.1f;
            }
        }

        // A building with an input and an output storage, both kept by the storage data.
        static GameObject CraftBuilding(string name, Vector3 position, out ItemStorage input, out ItemStorage output)
        {
            GameObject go = Build.Object(name);
            go.transform.position = position;
            input = Build.Add<ItemStorage>(name + "Input", go.transform);
            // Every craft building starts with four input places and two output places. The pig
            // farm later raises its output to six.
            input.maxProductCount = 4;
            output = Build.Add<ItemStorage>(name + "Output", go.transform);
            output.maxProductCount = 2;
            // The building's name is the extra key and the id tells input (0) from output (1). Two
            // buildings with the same name would therefore share both keys.
            storageData.itemStorageDatas.Add(new ItemStorageSaveData { storage = input, id = 0, extraKey = name });
            storageData.itemStorageDatas.Add(new ItemStorageSaveData { storage = output, id = 1, extraKey = name });
            return go;
        }

        static void FillAtFirstRun(GameObject storage, ProductType type, int count)
        {
            // A new component is added on every call, so one object can hold several, one per
            // product.
            FillStorageAtFirstRun fill = storage.AddComponent<FillStorageAtFirstRun>();
            fill.type = type;
            fill.count = count;
        }
    }

    // Names each product button of the chart screen so that a session can type it: "WholesaleMilk".
    public class WholesaleButtonName : MonoBehaviour
    {
        /// <summary>
        /// The name is set in Start, from the type that each button instance reports.
        /// </summary>
        void Start() => name = "Wholesale" + GetComponent<WholesaleChangeProductButton>().GetProductType();
    }
}
