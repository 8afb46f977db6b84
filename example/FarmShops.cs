// The Farm scene's part for storages, the product shop, the vehicle dealer, upload zones and feed:
// the barn's zone and storage window, the look-in window between two units, the resources shop
// with its products, the dealer with one category, two items and parking places, a grain upload
// zone, a milk zone and a feed mixer. UI slots and items get names a session can type; the first
// slot of a car's storages takes its gas tank's gasoline.
using System.Linq;
using Farming;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Makes sure these six product types exist, creating any that are missing with
        /// NewProduct(type, 40, 60). Then the completed list is written into the scene's
        /// ProductData.
        /// </summary>
        static partial void Shops()
        {
            foreach (ProductType type in new[] { ProductType.Silos, ProductType.Bale, ProductType.CowsFood, ProductType.PigsFood, ProductType.PigsFoodComplete, ProductType.Milk })
                if (!products.Any(p => p.productType == type)) NewProduct(type, 40, 60);
            // Pig feed unlocks at rank 2.
            products.First(p => p.productType == ProductType.PigsFood).openOnRank = 2;
            // Null image lists become empty ones, so code that reads them finds a list.
            foreach (Product p in products) p.possibleImages ??= new System.Collections.Generic.List<Sprite>();
            Build.Set(Object.FindObjectOfType<ProductData>(), "products", products.ToArray());

            // Uses the scene's vehicle and equipment data if it has one. Otherwise it makes one
            // whose only equipment is a plough (Plugs0).
            VehiclesAndEquipmentData data = Object.FindObjectOfType<VehiclesAndEquipmentData>();
            if (data == null)
            {
                data = Build.Add<VehiclesAndEquipmentData>("VehiclesAndEquipmentData");
                Build.Set(data, "vehicleDataController", vehicleData);
                Build.Set(data, "equipment", new[] { new Equipment { type = ItemType.Plugs0, name = "Plough" } });
            }
            // Appends a 90 hp tractor and a harvester to any vehicles already there. A null array
            // counts as empty.
            Build.Set(data, "vehicles", (Build.Get<VehicleData[]>(data, "vehicles") ?? new VehicleData[0]).Concat(new[]
            {
                new VehicleData { type = CarType.John_Deere, name = "Tractor", possibleImages = new System.Collections.Generic.List<Sprite>(), horsePower = 90 },
                new VehicleData { type = CarType.Harvester, name = "Harvester", possibleImages = new System.Collections.Generic.List<Sprite>() },
            }).ToArray());
            // Equipment entries get an empty image list when they have none, just like the
            // products above.
            foreach (SomeObjectData d in Build.Get<Equipment[]>(data, "equipment")) d.possibleImages ??= new System.Collections.Generic.List<Sprite>();

            foreach (GameObject car in vehicleData.vehiclesPrefabs)
            {
                // Each car prefab's GasTank storage is set to hold gasoline.
                ItemStorage tank = car.transform.Find("GasTank").GetComponent<ItemStorage>();
                if (tank) tank.storageType = StorageType.Gasolines;
                Transform taker = car.transform.Find("ItemTaker");
                // The ItemTaker gets a trigger sphere of radius 4 only if it has no collider yet.
                if (!taker.GetComponent<Collider>()) { SphereCollider c = taker.gameObject.AddComponent<SphereCollider>(); c.isTrigger = true; c.radius = 4f; }
            }
            // The look button is named for typing, opens the trade window between two units, and
            // starts hidden.
            ScreenControl screen = gui.GetComponentInChildren<ScreenControl>(true);
            screen.lookButton.name = "LookButton";
            screen.lookButton.onClick.AddListener(screen.GetComponent<SelectImportantCar>().OpenTraidWindow);
            screen.lookButton.gameObject.SetActive(false);

            // One item prefab shared by every storage slot and by the shop's drag template.
            GameObject storageItem = Engine.NewPrefab("StorageItem");
            StorageItem(storageItem);
            StorageWindows(storageItem);
            ProductShop(storageItem);
            Dealer();
            UploadZones();
        }

        /// <summary>
        /// A draggable storage item: a UI rect with an image, a CanvasGroup, the percent-showing
        /// drag item, and TypableName to keep its name typable.
        /// </summary>
        static void StorageItem(GameObject go)
        {
            go.AddComponent<RectTransform>();
            go.AddComponent<Image>();
            go.AddComponent<CanvasGroup>();
            go.AddComponent<DDItemWithPercents>();
            go.AddComponent<TypableName>();
        }

        static ScrollViewScalable Scroll(string name, Transform parent)
        {
            ScrollViewScalable s = Build.Add<ScrollViewScalable>(name, parent);
            // The scroll's content is a child named after it, for example "ShopScrollContent".
            s.contentContainer = Build.Object(name + "Content", s.transform).AddComponent<RectTransform>();
            return s;
        }

        /// <summary>
        /// Makes count slots named name+i, such as "CarSlot0" to "CarSlot3". Barn elements also get
        /// a count text like "BarnSlot0Count". Every slot is a product slot that uses the given
        /// item prefab.
        /// </summary>
        static T[] Slots<T>(string name, int count, Transform parent, GameObject item) where T : ItemStorageUIElement
        {
            T[] slots = new T[count];
            for (int i = 0; i < count; i++)
            {
                GameObject go = Build.Object(name + i, parent);
                go.AddComponent<RectTransform>();
                T e = go.AddComponent<T>();
                e.slot = go.AddComponent<DDProductSlot>();
                e.itemPrefab = item;
                if (e is BarnItemStorageUIElement b) b.countText = Build.Text(name + i + "Count", go.transform);
                slots[i] = e;
            }
            return slots;
        }

        // The first slot of a car's storages, which holds its gas tank's one product when the tank's
        // storage is shown: gasoline bought or moved into it refills the tank.
        static void GasTankSlot(ItemStorageUIElement e)
        {
            // The tank's data text starts hidden.
            e.isCanVisualizeGasTank = true;
            e.gasTankDataGO = Build.Object("GasTankData", e.transform);
            e.gasTankDataText = Build.Text("GasTankDataText", e.gasTankDataGO.transform);
            e.gasTankDataGO.SetActive(false);
        }

        // The barn's window (AmbarScreen) and the look-in window between two units (ScreenSwitch).
        static void StorageWindows(GameObject item)
        {
            // The barn window uses an empty prefix, giving "CarSlot0", "BarnSlot0", "WindowGold",
            // "DropSlot" and "CloseWindowButton".
            BarnItemStorageUI ambar = BarnWindow(Build.Screen<AmbarScreen>(gui.transform), "Car", "Barn", "", item);
            // The look-in window uses "Switch" as its prefix and "Other" and "Taker" as its sides,
            // giving "OtherSlot0", "TakerSlot0", "SwitchTakerName" and so on, so the names differ
            // from the barn window's.
            BarnItemStorageUI look = BarnWindow(Build.Screen<ScreenSwitch>(gui.transform), "Other", "Taker", "Switch", item);
            look.isSwitchScreen = true;
            // Here the second side is also a unit's storage, so its first slot shows a gas tank as
            // well.
            GasTankSlot(look.storageElements[0]);

            GameObject barn = GameObject.Find("Barn");
            // Titles run "Barn storage 1", "Barn storage 2" and so on, in list order.
            for (int i = 0; i < storageData.itemStorageDatas.Count; i++)
            {
                ItemStorage s = storageData.itemStorageDatas[i].storage;
                s.isNeedUseConcreteTitle = true;
                s.title = "Barn storage " + (i + 1);
            }
            // The barn's enter zone sits at the barn's position.
            ResoursesShopEnterZone zone = Zone<ResoursesShopEnterZone>("BarnZone", barn.transform.position);
            ItemStorageBarn storageBarn = barn.AddComponent<ItemStorageBarn>();
            // The barn holds every storage in the storage data list at this point, including zones
            // registered later, because Build.Set is given a fresh list.
            Build.Set(storageBarn, "ambarItemStorages", storageData.itemStorageDatas.Select(d => d.storage).ToList());
            Build.Set(storageBarn, "enterZone", zone);
            Build.Set(storageBarn, "storageUI", ambar);
            storageBarn.barnLabel = "BARN";
        }

        /// <summary>
        /// The screen must also be a ScreenGoldVisualizer, or the cast throws. Each window gets
        /// four slots on the unit's side and ten on the other side.
        /// </summary>
        static BarnItemStorageUI BarnWindow(Farming.Screen screen, string unit, string other, string prefix, GameObject item)
        {
            Transform canvas = Build.Canvas(screen);
            ScreenGoldVisualizer gold = (ScreenGoldVisualizer)screen;
            gold.goldText = Build.Text(prefix + "WindowGold", canvas);
            BarnItemStorageUI ui = screen.gameObject.AddComponent<BarnItemStorageUI>();
            ui.elements = Slots<ItemStorageUIElement>(unit + "Slot", 4, canvas, item);
            ui.storageElements = Slots<BarnItemStorageUIElement>(other + "Slot", 10, canvas, item);
            GasTankSlot(ui.elements[0]);
            // The arrow buttons step one storage at a time, on the left for the unit and on the
            // right for the other side.
            ui.arrowButtons = new[] { Build.Button("Next" + unit + "StorageButton", canvas, () => ui.OnLeftArrowsButtonClick(1)).gameObject };
            ui.arrowButtonsInBarn = new[] { Build.Button("Next" + other + "StorageButton", canvas, () => ui.OnRightArrowsButtonClick(1)).gameObject };
            ui.itemStorageTitleText = Build.Text(unit + "StorageTitle", canvas);
            ui.itemStorageDescriptionText = Build.Text(unit + "StorageDescription", canvas);
            ui.barnItemStorageTitleText = Build.Text(other + "StorageTitle", canvas);
            ui.barnItemStorageDescriptionText = Build.Text(other + "StorageDescription", canvas);
            ui.itemStorageScrollScalable = Scroll(unit + "Scroll", canvas);
            ui.barnItemStorageScrollScalable = Scroll(other + "Scroll", canvas);
            Build.Set(ui, "barnNameText", Build.Text(prefix + other + "Name", canvas));
            Build.Object(prefix + "DropSlot", canvas, typeof(RectTransform), typeof(DDDropSlot));
            // Closing returns to the screen for the current car.
            Build.Button(prefix + "CloseWindowButton", canvas, gui.showScreenForCurrentCar);
            return ui;
        }

        /// <summary>
        /// Places a trigger box of 6 × 4 × 6 at the given position and adds T to it.
        /// </summary>
        static T Zone<T>(string name, Vector3 position) where T : Component
        {
            GameObject go = Build.Object(name);
            go.transform.position = position;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(6f, 4f, 6f);
            return go.AddComponent<T>();
        }

        // The resources shop: one category of products to buy by drag, the car's storages beside them,
        // and a sell slot.
        static void ProductShop(GameObject item)
        {
            // The screen's own object is one of its canvases, so its shop UI listens for rank
            // updates only while shown; the GUIController's list holds it, as the inspector's did.
            ScreenProductShop screen = Build.Screen<ScreenProductShop>(gui.transform);
            screen.canvases.Add(screen.gameObject);
            // The screen starts hidden, so its shop UI is not listening for rank updates at first.
            screen.gameObject.SetActive(false);
            gui.screens.Add(screen);
            Transform canvas = Build.Canvas(screen);
            screen.goldText = Build.Text("ShopGold", canvas);
            InShopItemStorageUI storageUI = screen.gameObject.AddComponent<InShopItemStorageUI>();
            storageUI.elements = Slots<ItemStorageUIElement>("ShopCarSlot", 4, canvas, item);
            GasTankSlot(storageUI.elements[0]);
            storageUI.arrowButtons = new[] { Build.Button("NextShopCarStorageButton", canvas, () => storageUI.OnLeftArrowsButtonClick(1)).gameObject };
            storageUI.itemStorageTitleText = Build.Text("ShopCarStorageTitle", canvas);
            storageUI.itemStorageDescriptionText = Build.Text("ShopCarStorageDescription", canvas);
            storageUI.itemStorageScrollScalable = Scroll("ShopCarScroll", canvas);
            Build.Object("SellSlot", canvas, typeof(RectTransform), typeof(SellSlot));
            Build.Button("CloseShopButton", canvas, gui.showScreenForCurrentCar);

            // The shop's tile: a drag slot holding a template item, with cost, title and lock
            // button.
            GameObject element = Engine.NewPrefab("ShopProduct");
            DandDShopItemUIElement e = element.AddComponent<DandDShopItemUIElement>();
            element.AddComponent<TypableName>();
            GameObject slot = Build.Object("Slot", element.transform, typeof(RectTransform));
            GameObject template = Build.Object("Item", slot.transform);
            StorageItem(template);
            // An infinity slot, so the template can be dragged out without being used up.
            e.ddslot = slot.AddComponent<DDInfinitySlot>();
            e.ddItem = template.GetComponent<DDItem>();
            e.costText = Build.Text("Cost", element.transform);
            e.titleText = Build.Text("Title", element.transform);
            e.lockButton = Build.Button("Lock", element.transform, null);
            Build.Fill(e);
            // Cleared after Fill, so the tile has no buy button and the drag slot is the way to
            // buy.
            e.buyButton = null;
            e.iconManager = new System.Collections.Generic.List<Image>();

            DetailShopUI ui = screen.gameObject.AddComponent<DetailShopUI>();
            Build.Set(ui, "shopItemUIElementPrefab", element);
            // Four tiles, one for each product type placed in the shop below.
            Build.Set(ui, "elementsCount", 4);
            ui.contentContainer = Build.Object("ShopContent", canvas).AddComponent<RectTransform>();
            ui.detailShopScrollViewScalable = Scroll("ShopScroll", canvas);
            ui.shopUIObject = ui.contentContainer.gameObject;

            ResoursesShopEnterZone zone = Zone<ResoursesShopEnterZone>("ResourcesShop", new Vector3(30f, 0f, 0f));
            GameObject items = Build.Object("ShopProducts", zone.transform);
            // Each shop item is named by its type, for example "Gasoline".
            foreach (ProductType type in new[] { ProductType.Gasoline, ProductType.SeedsWheat, ProductType.Fertilizer, ProductType.PigsFood })
                Build.Add<ProductShopItem>(type.ToString(), items.transform).productType = type;
            ResoursesShopData shopData = zone.gameObject.AddComponent<ResoursesShopData>();
            shopData.data = new[] { new ResoursesShopCategoryData { categoryName = "Products", itemsDataContainer = items } };
            ResoursesShop shop = zone.gameObject.AddComponent<ResoursesShop>();
            Build.Set(shop, "shopUI", ui);
            Build.Set(shop, "shopEnterZone", zone);
            Build.Set(shop, "shopData", shopData);
            Build.Set(shop, "storageUI", storageUI);
        }

        // The dealer: one category with a tractor and a plough, two parking places.
        static void Dealer()
        {
            ScreenDillerShop screen = Build.Screen<ScreenDillerShop>(gui.transform);
            Transform canvas = Build.Canvas(screen);
            screen.goldText = Build.Text("DealerGold", canvas);
            Build.Button("CloseDealerButton", canvas, gui.showScreenForCurrentCar);
            ManyCategorysShopUI many = screen.gameObject.AddComponent<ManyCategorysShopUI>();
            many.shopUIObject = Build.Object("Categories", canvas);
            // A single category button, which is also the only element of the category list.
            Button category = Build.Button("Category0", many.shopUIObject.transform, null);
            CategoryUIElementInMany categoryUI = category.gameObject.AddComponent<CategoryUIElementInMany>();
            categoryUI.interactableButton = category;
            Build.Set(categoryUI, "categoryNameText", Build.Text("CategoryName0", category.transform));
            Build.Set(many, "elements", new[] { categoryUI });

            GameObject element = Engine.NewPrefab("DealerItem");
            DillerShopItemUIElement e = element.AddComponent<DillerShopItemUIElement>();
            element.AddComponent<TypableName>();
            e.costText = Build.Text("Cost", element.transform);
            e.titleText = Build.Text("Title", element.transform);
            e.horsePowerText = Build.Text("Power", element.transform);
            e.buyButton = Build.Button("Buy", element.transform, null);
            // The lock is a Button, stored in the tile's lockImage field.
            e.lockImage = Build.Button("Lock", element.transform, null);
            Build.Fill(e);
            // The tile has no rank info after Fill.
            e.rankInfo = null;
            e.iconManager = new System.Collections.Generic.List<Image>();
            DetailShopUI detail = Build.Add<DetailShopUI>("DealerDetail", canvas);
            Build.Set(detail, "shopItemUIElementPrefab", element);
            // Two tiles, one for the tractor and one for the plough.
            Build.Set(detail, "elementsCount", 2);
            detail.contentContainer = Build.Object("DealerContent", detail.transform).AddComponent<RectTransform>();
            detail.detailShopScrollViewScalable = Scroll("DealerScroll", detail.transform);
            detail.shopUIObject = detail.gameObject;
            // The item list stays hidden until a category opens it.
            detail.gameObject.SetActive(false);
            Build.Set(many, "detailShopUI", detail);

            EnterZone zone = Zone<EnterZone>("Dealer", new Vector3(0f, 0f, -40f));
            GameObject items = Build.Object("DealerItems", zone.transform);
            DillerShopItem tractor = Build.Add<DillerShopItem>("Tractor", items.transform);
            // The tractor is the first vehicle prefab at 500; the plough is the first implement
            // prefab at 200.
            tractor.itemName = "Tractor"; tractor.cost = 500; tractor.prefab = vehicleData.vehiclesPrefabs[0];
            DillerShopItem plough = Build.Add<DillerShopItem>("Plough", items.transform);
            plough.itemName = "Plough"; plough.cost = 200; plough.prefab = vehicleData.vehiclesItemsPrefabs[0];
            DillerShopData shopData = zone.gameObject.AddComponent<DillerShopData>();
            shopData.data = new[] { new DillerShopCategoryData { categoryName = "Farm", itemsDataContainer = items } };
            DillerShop shop = zone.gameObject.AddComponent<DillerShop>();
            Build.Set(shop, "shopUI", many);
            Build.Set(shop, "shopEnterZone", zone);
            Build.Set(shop, "shopData", shopData);
            // Places are 10 apart along x, at x = 15 and x = 25 with z = −40. Each box shrinks to
            // 3 × 2 × 5 and is raised by 1.5.
            shop.parkingPlaces = new ParkingPlace[2];
            for (int i = 0; i < 2; i++)
            {
                ParkingPlace place = Zone<ParkingPlace>("ParkingPlace" + i, new Vector3(15f + 10f * i, 0f, -40f));
                place.GetComponent<BoxCollider>().size = new Vector3(3f, 2f, 5f);
                place.GetComponent<BoxCollider>().center = new Vector3(0f, 1.5f, 0f);
                shop.parkingPlaces[i] = place;
            }
        }

        // A grain upload zone (car to zone at once), a milk zone (zone to car, full tanks only) and a
        // feed mixer (its zone uploads silage, bales and fodder into the FoodMaker's storage).
        static void UploadZones()
        {
            // Grain zone with 10 places, taking wheat and wheat seeds.
            UploadZone("UploadZone", new Vector3(0f, 0f, -80f), UploadZoneType.ToUploadStorage, 10, ProductType.Wheat, ProductType.SeedsWheat);
            // Milk zone with 4 places, which moves only full objects.
            UploadZone("MilkZone", new Vector3(-30f, 0f, -80f), UploadZoneType.ToTemporaryStorage, 4, ProductType.Milk).isNeedFullObject = true;
            AutoUploadZone feed = UploadZone("FeedMixer", new Vector3(30f, 0f, -80f), UploadZoneType.ToUploadStorage, 3, ProductType.Silos, ProductType.Bale, ProductType.PigsFood);
            // The FoodMaker works on the very storage its zone uploads into.
            feed.gameObject.AddComponent<FoodMaker>().storage = feed.storageToUpload;
        }

        /// <summary>
        /// Moves a quarter at a time, every 0.5. The zone's own storage is capped at size and
        /// titled with the zone's name.
        /// </summary>
        static AutoUploadZone UploadZone(string name, Vector3 position, UploadZoneType type, int size, params ProductType[] products)
        {
            AutoUploadZone zone = Zone<AutoUploadZone>(name, position);
            zone.uploadZoneType = type;
            zone.typeToAutoLoad = products;
            zone.percentMove = 0.25f;
            zone.delay = 0.5f;
            zone.storageToUpload = Build.Add<ItemStorage>(name + "Storage", zone.transform);
            zone.storageToUpload.maxProductCount = size;
            zone.storageToUpload.isNeedUseConcreteTitle = true;
            zone.storageToUpload.title = name;
            // Every zone's storage is saved with id 0, so the zones are told apart only by their
            // name in extraKey.
            storageData.itemStorageDatas.Add(new ItemStorageSaveData { storage = zone.storageToUpload, id = 0, extraKey = name });
            return zone;
        }
    }

    // Stands in for the shop scene's sell area: a product dropped on it is sold to the shop.
    public class SellSlot : MonoBehaviour, IDropHandler
    {
        public void OnDrop(PointerEventData eventData)
        {
            // Sells only while an item is being dragged and that item came from a product slot.
            // Drops from any other kind of slot do nothing.
            if (DDItem.currentActiveItem != null && DDItem.currentActiveItem.slot is DDProductSlot) DDItem.currentActiveItem.SellToShop();
        }
    }

    // Names the shop's product tiles and the dragged items so that a session can type them: a shop
    // tile "ShopGasoline" with "LockGasoline", its item "BuyGasoline"; a dealer tile's buttons
    // "BuyTractor" and "LockTractor"; an item in a storage slot "<slot>Item".
    public class TypableName : MonoBehaviour
    {
        /// <summary>
        /// Runs every frame after Update, so names follow whatever a tile shows now. A shop tile is
        /// checked first, then a dealer tile, then a dragged item.
        /// </summary>
        void LateUpdate()
        {
            if (GetComponent<DandDShopItemUIElement>() is DandDShopItemUIElement shop && shop.ddItem.shopItem is ProductShopItem s)
            {
                name = "Shop" + s.productType;
                shop.lockButton.name = "Lock" + s.productType;
            }
            else if (GetComponent<DillerShopItemUIElement>() is DillerShopItemUIElement dealer && dealer.titleText.text.Length > 0)
            {
                // Keeps the first letter and lowers the rest: "TRACTOR" becomes "Tractor", which
                // gives "BuyTractor". An empty title is skipped before Substring runs.
                string item = dealer.titleText.text.Substring(0, 1) + dealer.titleText.text.Substring(1).ToLower();
                dealer.buyButton.name = "Buy" + item;
                dealer.lockImage.name = "Lock" + item;
            }
            else if (GetComponent<DDItem>() is DDItem ddItem && transform.parent != null)
            {
                // An item in the shop's infinity slot takes its product's name, as in
                // "BuyGasoline". Any other item takes its slot's name, as in "CarSlot0Item".
                name = transform.parent.GetComponent<DDInfinitySlot>() && ddItem.shopItem is ProductShopItem p ? "Buy" + p.productType : transform.parent.name + "Item";
            }
        }
    }
}
