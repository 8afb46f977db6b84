// The reward jobs' parts of the scenes: gold texts and ranks with the ranks screen, achievements,
// the daily reward, the discount wheel and the earn button in the Farm; the in-app store and the
// rate-us panel in the Menu.
using System.Collections.Generic;
using System.Linq;
using Farming;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using VALRABEX.Plugins.DailyReward;
using VALRABEX.Plugins.Rewards;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Gold thresholds for the ranks, in ascending order: nine entries, so nine ranks, with the
        /// first reached at 0 gold.
        /// </summary>
        public static readonly int[] RankGold = { 0, 3000, 5000, 8000, 12000, 20000, 30000, 50000, 80000 };

        /// <summary>
        /// Builds the HUD canvas from the ScreenGold screen, then each reward part on it.
        /// DealerSprayer finds "DealerItems" and the "DealerDetail" shop by name, so both must
        /// already exist in the scene when it runs.
        /// </summary>
        static partial void Rewards()
        {
            Transform hud = Build.Canvas(gui.transform.Find("ScreenGold").GetComponent<ScreenStatic>());
            Ranks(hud);
            Achievements(hud);
            DailyReward();
            Wheel(hud);
            DealerSprayer();
        }

        static void Ranks(Transform hud)
        {
            // The object starts inactive so the RankController's fields can all be filled before
            // its Awake and OnEnable run, which Unity defers until the object is activated.
            GameObject go = Build.Object("RankController", main.transform);
            go.SetActive(false);
            RankController ranks = go.AddComponent<RankController>();
            ranks.slider = Build.Add<Slider>("RankSlider", hud);
            ranks.rankText = Build.Text("RankText", hud);
            ranks.valueOfRank = Build.Text("RankValueText", hud);
            // Takes a copy of the shared array, so changes to the controller's list leave RankGold
            // as it is.
            ranks.goldForRanks = new List<int>(RankGold);
            ranks.nameOfRanks = new List<string>();
            // Gives one name per threshold, "Farmer 1" to "Farmer 9", so names and gold values
            // stay the same length.
            for (int i = 1; i <= RankGold.Length; i++) ranks.nameOfRanks.Add("Farmer " + i);
            Build.Set(ranks, "vehicleDataController", vehicleData);
            // Registers the controller in the main controller's list before activation, so it is
            // registered by the time its startup code runs.
            main.controllers.Add(ranks);
            // Only now do the RankController's Awake and OnEnable run, with every field set above.
            go.SetActive(true);

            // The ranks popup: a manager that pages through ranks with left and right buttons,
            // plus a slider showing progress.
            ScreenAboutRanks about = Build.Screen<ScreenAboutRanks>(gui.transform);
            about.isPoppup = true;
            Transform canvas = Build.Canvas(about);
            RankManager manager = Build.Add<RankManager>("RankManager", canvas);
            manager.rankController = ranks;
            manager.youWillUnlockText = "You will unlock rank";
            manager.youUnlockedText = "Unlocked";
            manager.left = Build.Button("RankLeftButton", canvas, manager.SwipeLeft);
            manager.right = Build.Button("RankRightButton", canvas, manager.SwipeRight);
            manager.slider = Build.Add<Slider>("RankPageSlider", canvas);
            manager.slider.gameObject.AddComponent<RectTransform>();
            manager.textOfRank = Build.Text("RankPageValue", manager.slider.transform);
            manager.rankText = Build.Text("RankPageRank", manager.slider.transform);
            Build.Button("CloseRanksButton", canvas, about.Hide);
            // One shared unlock prefab for every rank page; each page instantiates its own blocks
            // from it.
            GameObject element = Engine.NewPrefab("RankUnlock");
            Build.Fill(element.AddComponent<ElementInfo>());
            manager.ranks = new List<RankInformation>();
            // One page for each rank above the first, with what it unlocks.
            for (int i = 0; i + 1 < RankGold.Length; i++)
            {
                // With nine thresholds, i runs from 0 to 7, giving eight pages named "RankPage2"
                // to "RankPage9", one for each rank that has to be earned.
                RankInformation page = Build.Add<RankInformation>("RankPage" + (i + 2), canvas);
                page.prefabObject = element;
                page.listCarTypes = new List<CarType>();
                page.listItemTypes = new List<ItemType>();
                page.listProductTypes = new List<ProductType>();
                // The page for rank i+2 lists products[i], so rank 2 shows the first product.
                // Pages whose index is past the end of the product list show no product.
                if (i < products.Count) page.listProductTypes.Add(products[i].productType);
                page.listOfBlocks = new List<GameObject>();
                // Top and Bottom are the page's two areas; Bottom is a grid layout.
                page.Top = Build.Object("Top", page.transform).transform;
                page.bottom = Build.Add<GridLayoutGroup>("Bottom", page.transform).transform;
                Build.Fill(page);
                manager.ranks.Add(page);
            }
            // The button is built with no action, and the RankButton is added afterwards. The
            // listener runs its OnClick first and then SetText, so the popup's text is refreshed
            // after the button has done its own work.
            RankButton button = Build.Button("RankButton", hud, null).gameObject.AddComponent<RankButton>();
            button.GetComponent<Button>().onClick.AddListener(() => { button.OnClick(); manager.SetText(); });
        }

        /// <summary>
        /// Makes an in-memory achievement asset. The title doubles as the localization key, and
        /// fresh save data starts its progress from nothing. The required count goes in through
        /// Build.Set by field name. Example: ("Plough field", 3, 300) pays 300 gold after three
        /// actions.
        /// </summary>
        static T NewAchievement<T>(string title, int require, int reward) where T : Achievement
        {
            T a = ScriptableObject.CreateInstance<T>();
            a.titleName = title;
            a.localizationKeyName = title;
            a.rewardMoney = reward;
            a.info = new Achievement.AchievementSaveData();
            Build.Set(a, "requireActionCount", require);
            return a;
        }

        static void Achievements(Transform hud)
        {
            // Any CarType counts here, since the list holds every value of the enum; one purchase
            // pays 1000 gold. The item list stays empty.
            VehicleBought vehicle = NewAchievement<VehicleBought>("Buy a vehicle", 1, 1000);
            vehicle.carType = new List<CarType>((CarType[])System.Enum.GetValues(typeof(CarType)));
            vehicle.itemType = new List<ItemType>();
            ItemBought item = NewAchievement<ItemBought>("Buy an implement", 1, 1000);
            // The same for implements: any ItemType, one purchase, 1000 gold.
            item.itemType = new List<ItemType>((ItemType[])System.Enum.GetValues(typeof(ItemType)));
            // Three acts of loosening soil pay 300 gold.
            WorkWithField work = NewAchievement<WorkWithField>("Plough field", 3, 300);
            work.fieldType = new List<Stage.stageType> { Stage.stageType.LoosenSoil };
            // Replaces whatever achievements the game data held, leaving just these three.
            game.achievementsData.achievements = new Achievement[] { vehicle, item, work };
            // The controller is added only after the achievements array has been set.
            Build.Add<AchievementController>("AchievementController");

            AchievementsScreen screen = Build.Screen<AchievementsScreen>(gui.transform);
            screen.isPoppup = true;
            Transform canvas = Build.Canvas(screen);
            screen.titleText = Build.Text("AchievementTitle", canvas);
            screen.messageText = Build.Text("AchievementMessage", canvas);
            screen.rewardText = Build.Text("AchievementReward", canvas);
            // Both buttons hide the popup before passing the choice on to the screen's own
            // handler.
            screen.confirmButton = Build.Button("AchievementOkButton", canvas, () => { screen.Hide(); screen.OnConfirmButtonClick(); });
            screen.refuseButton = Build.Button("AchievementCancelButton", canvas, () => { screen.Hide(); screen.OnRefuseButtonClick(); });
            screen.confirmButtonText = Build.Text("AchievementOkText", screen.confirmButton.transform);
            screen.refuseButtonText = Build.Text("AchievementCancelText", screen.refuseButton.transform);
            screen.infoManImage = Build.Add<Image>("InfoMan", canvas);

            // The achievements menu already exists on the game object. It is opened and closed
            // only by toggling its object, and it gets an empty image list.
            GUIAchievementsMenu menu = game.achievementMenu;
            Build.Button("AchievementsButton", hud, () => menu.gameObject.SetActive(true));
            Build.Button("CloseAchievementsButton", menu.transform, () => menu.gameObject.SetActive(false));
            menu.listOfImages = new List<ImageType>();
        }

        // The dealer's third item: an implement of a type the game does not start with, as only
        // those count for the bought-vehicle and bought-item achievements.
        static void DealerSprayer()
        {
            // A new implement prefab of type Watering0. Appending it makes a new array, which is
            // then stored back in place of the old one.
            GameObject sprayer = Implement("Sprayer", ItemType.Watering0);
            vehicleData.vehiclesItemsPrefabs = vehicleData.vehiclesItemsPrefabs.Append(sprayer).ToArray();
            VehiclesAndEquipmentData data = Object.FindObjectOfType<VehiclesAndEquipmentData>();
            // Adds a matching equipment entry so the data also knows the sprayer's type and name.
            // Its image list is empty instead of null.
            Build.Set(data, "equipment", Build.Get<Equipment[]>(data, "equipment").Append(new Equipment { type = ItemType.Watering0, name = "Sprayer", possibleImages = new List<Sprite>() }).ToArray());
            // A third dealer item under the existing "DealerItems" container, priced at 500.
            DillerShopItem item = Build.Add<DillerShopItem>("Sprayer", GameObject.Find("DealerItems").transform);
            item.itemName = "Sprayer";
            item.cost = 500;
            item.prefab = sprayer;
            // Raises the dealer shop's tile count from the two set by Dealer to three, so the
            // sprayer gets a tile.
            Build.Set(gui.GetComponentsInChildren<DetailShopUI>(true).First(d => d.name == "DealerDetail"), "elementsCount", 3);
            // The shop tiles' discount text sits in their discount panel, so it goes with the discount.
            foreach (DetailShopUI shop in gui.GetComponentsInChildren<DetailShopUI>(true))
            {
                // Changes the tile prefab that each shop instantiates, so every tile made later
                // inherits the new layout.
                ShopItemUIElement tile = Build.Get<GameObject>(shop, "shopItemUIElementPrefab").GetComponent<ShopItemUIElement>();
                // Passing false keeps the text's local position and scale as they were, instead of
                // keeping its world position.
                tile.discountAmountText.transform.SetParent(tile.discountPanelGO.transform, false);
            }
        }

        static void DailyReward()
        {
            // The daily reward window. Its panel has seven day slots, "Day1" to "Day7", each
            // holding one star image.
            DailyRewardUIHandler ui = Build.Add<DailyRewardUIHandler>("DailyRewardUI");
            ui.panel = Build.Object("DailyRewardPanel", ui.transform);
            ui.audioSource = ui.gameObject.AddComponent<AudioSource>();
            ui.stars = new Image[7];
            for (int i = 0; i < 7; i++) ui.stars[i] = Build.Add<Image>("Star", Build.Object("Day" + (i + 1), ui.panel.transform).transform);
            ui.SubTitle = Build.Text("DailySubTitle", ui.panel.transform);
            ui.DailyCount = Build.Text("DailyCount", ui.panel.transform);
            ui.GetMoreButton = Build.Button("GetMoreButton", ui.panel.transform, null);
            // The ScaleObject scales the button's own transform.
            ui.GetMoreButton.gameObject.AddComponent<ScaleObject>().sclaebleTransform = ui.GetMoreButton.transform;
            ui.GetMoreText = Build.Text("GetMoreText", ui.GetMoreButton.transform);
            Build.Button("DailyCloseButton", ui.panel.transform, ui.OnCloseClick);
            // Hidden until the daily reward handler shows it.
            ui.panel.SetActive(false);

            DailyRewardScript daily = Build.Add<DailyRewardScript>("DailyReward");
            daily.dailyRewardUIHandler = ui;
            // Fills the first seven entries of the existing week array, so that array must hold at
            // least seven. Day d gives 100·d as the default value and 50·d as the extra: day 3
            // gives 300 and 150, day 7 gives 700 and 350.
            for (int day = 1; day <= 7; day++)
                daily.dailyRewardWeek[day - 1] = new DailyRewardElement
                {
                    values = new[]
                    {
                        new DailyRewardValue { type = DailyRewardValueType.def, value = 100 * day },
                        new DailyRewardValue { type = DailyRewardValueType.extra, value = 50 * day },
                    }
                };
        }

        static void Wheel(Transform hud)
        {
            SpinWheelSetup setup = ScriptableObject.CreateInstance<SpinWheelSetup>();
            // Four entries whose chances add up to 100 (10 + 50 + 30 + 10). The entry with count 0
            // is a win of nothing.
            setup.rewardsList = new[]
            {
                new RewardItem { count = 0, chance = 10 },
                new RewardItem { count = 10, chance = 50 },
                new RewardItem { count = 20, chance = 30 },
                new RewardItem { count = 50, chance = 10 },
            };
            // Each spin lasts between 1 and 2.
            setup.speed = 1;
            setup.spinDurationMin = 1;
            setup.spinDurationMax = 2;

            // The wheel panel starts hidden. The button that opens it sits on the HUD, so it can
            // be reached while the panel is hidden.
            GameObject panel = Build.Object("WheelPanel");
            panel.SetActive(false);
            RewardSpinUIHandler ui = panel.AddComponent<RewardSpinUIHandler>();
            ui.panel = panel;
            ui.isPercents = true;
            ui.moneyText = Build.Text("WheelMoneyText", panel.transform);
            ui.spinWheelBtns = new[] { Build.Button("WheelButton", hud, null) };
            ui.closeButton = Build.Button("CloseWheelButton", panel.transform, ui.OnCloseClick);
            ui.popupWin = Build.Object("WheelWin", panel.transform);
            ui.closeWinButton = Build.Button("CloseWinButton", ui.popupWin.transform, null);
            ui.textTitle = Build.Text("WheelWinTitle", ui.popupWin.transform);
            ui.textCount = Build.Text("WheelWinCount", ui.popupWin.transform);
            // Two title formats, each with {0} as the place for the won value.
            ui.formatTitle = new[] { "YOU WON {0}", "DISCOUNT {0} ON THE NEXT PURCHASE" };
            // The win and lose popups both start hidden, and only the wheel's result brings one
            // up.
            ui.popupWin.SetActive(false);
            ui.popupLose = Build.Object("WheelLose", panel.transform);
            ui.closeLoseButton = Build.Button("CloseLoseButton", ui.popupLose.transform, null);
            Build.Text("WheelLoseText", ui.popupLose.transform, "NO LUCK THIS TIME");
            ui.popupLose.SetActive(false);
            ui.soundCoins = panel.AddComponent<AudioSource>();
            SpinWheel wheel = Build.Add<SpinWheel>("Wheel", panel.transform);
            wheel.gameObject.AddComponent<RectTransform>();
            // The spin follows a straight line from 0 to 1, and the sound curve stays flat at 1.
            wheel.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            wheel.animationCurveSound = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
            wheel.animationCurves = new List<AnimationCurve>();
            // The spin button last: the handler's Init wires the buttons when RewardSpinScript starts.
            ui.spinBtn = Build.Button("SpinButton", panel.transform, null);

            // The script that drives the spin, linked to the UI and to the setup made above.
            RewardSpinScript spin = Build.Add<RewardSpinScript>("RewardSpin");
            spin.rewardSpinUIHandler = ui;
            spin.spinWheelSetup = setup;

            // An earn button on the HUD, worth 200, with its reward and money texts inside it.
            Button earnButton = Build.Button("EarnButton", hud, null);
            EarnButton earn = earnButton.gameObject.AddComponent<EarnButton>();
            earn.reward = 200;
            earn.rewardText = Build.Text("EarnRewardText", earnButton.transform);
            earn.moneyText = Build.Text("EarnMoneyText", earnButton.transform);
        }

        static partial void MenuRewards(MenuManager menu)
        {
            // The Menu scene's GUIController, taken from MainController; this local hides the
            // Farm's gui field.
            GUIController gui = MainController.instance.GetController<GUIController>();
            // The catalogue asset: the products Purchaser sells, in its order.
            string[] ids = { "ads.disable", "boost.3", "boost.10", "boost.25", "gold.8000", "gold.15000", "gold.35000" };
            // Each id is registered under the common prefix. Only "ads.disable" is non-consumable;
            // every other id can be bought again.
            foreach (string id in ids)
                ProductCatalog.Register("com.velnetix.farmingsimulator." + id, id == "ads.disable" ? UnityEngine.Purchasing.ProductType.NonConsumable : UnityEngine.Purchasing.ProductType.Consumable);
            // Purchaser is added after every product has been registered.
            Build.Add<Purchaser>("Purchaser");

            InAppData data = Build.Add<InAppData>("InAppData");
            // productID is a position in ids: 0 is "ads.disable", 1 is "boost.3" and 4 is
            // "gold.8000". Only these three of the seven get a store entry, and each entry's count
            // matches the amount its listener grants.
            InApp adsOff = new InApp { productID = 0, completeEvent = new OnPurchaseCompletedEvent() };
            adsOff.completeEvent.AddListener(data.OnBuyAdsDisable);
            InApp boosters = new InApp { productID = 1, count = 3, completeEvent = new OnPurchaseCompletedEvent() };
            boosters.completeEvent.AddListener(() => data.OnBuyBoosters(3));
            InApp gold = new InApp { productID = 4, count = 8000, completeEvent = new OnPurchaseCompletedEvent() };
            gold.completeEvent.AddListener(() => data.OnBuyGold(8000));
            data.innApps = new[] { adsOff, boosters, gold };

            // The store's tile prefab, with a buy button and a cost text, filled by Build.Fill.
            GameObject element = Engine.NewPrefab("InAppElement");
            InAppElement e = element.AddComponent<InAppElement>();
            Build.Set(e, "buyButton", Build.Button("BuyButton", element.transform, null));
            Build.Set(e, "costText", Build.Text("CostText", element.transform));
            Build.Fill(e);

            ScreenInApp store = Build.Screen<ScreenInApp>(gui.transform);
            store.isPoppup = true;
            Transform canvas = Build.Canvas(store);
            store.goldText = Build.Text("StoreGoldText", canvas);
            // The container that holds the tiles. The scroll view resizes it as its content.
            Transform container = Build.Object("Container", canvas, typeof(RectTransform)).transform;
            ScrollViewScalable scaler = Build.Add<ScrollViewScalable>("Scroll", canvas);
            scaler.contentContainer = (RectTransform)container;
            Build.Set(store, "inAppElementPrefab", element);
            Build.Set(store, "scaler", scaler);
            Build.Set(store, "container", container);
            Build.Set(store, "data", data);
            Build.Button("CloseStoreButton", canvas, store.Hide);
            // The StoreButton is built with no action; its InAppButton component supplies the
            // behaviour.
            Build.Button("StoreButton", menu.transform, null).gameObject.AddComponent<InAppButton>();

            // The rate-us panel: five stars, then the rate or the e-mail button.
            GameObject rateCanvas = Build.Object("RateUsCanvas");
            RateUsManager rate = rateCanvas.AddComponent<RateUsManager>();
            rate.panel = Build.Object("Panel", Build.Object("Content", rateCanvas.transform).transform);
            // Closing goes through the static HideRateUsWindows, just as showing does at the
            // menu's RateUsButton.
            rate.closeRateUs = Build.Button("ButtonClose", rate.panel.transform, () => RateUsManager.HideRateUsWindows());
            rate.buttonRateUs = Build.Button("ButtonRateUs", rate.panel.transform, RateUsManager.OpenRateUsURL).gameObject;
            rate.buttonWriteUs = Build.Button("ButtonEmail", rate.panel.transform, RateUsManager.SendEmail).gameObject;
            GameObject row = Build.Object("Stars", rate.panel.transform);
            // The star row stays inactive until its StarsManager has the five buttons, so its
            // startup code already sees them.
            row.SetActive(false);
            List<Button> stars = new List<Button>();
            for (int i = 1; i <= 5; i++) stars.Add(Build.Button("Star" + i, row.transform, null));
            Build.Set(row.AddComponent<StarsManager>(), "stars", stars);
            row.SetActive(true);
            Build.Button("RateUsButton", menu.transform, RateUsManager.ShowRateUsWindows);
            // The more-games button calls into a URLButton placed in the menu.
            URLButton url = Build.Add<URLButton>("URLButton", menu.transform);
            Build.Button("MoreGamesButton", menu.transform, url.FreeGamesBtn);
        }
    }
}
