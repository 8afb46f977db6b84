/*
 * Tests for shops and storage: buying and selling by dragging into car slots, moving goods to the
 * barn, purchase limits, the vehicle dealer, upload and milk zones, the feed mixer and
 * ItemStorage's own rules. Most tests start sitting in the starter tractor and reach each building
 * by moving the tractor to fixed coordinates. The expected gold changes assume gasoline costs 100,
 * wheat seeds 50, and seeds sold back fetch 20.
 */
using System.Linq;
using Farming;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopsTests
    {
        // Free play, sitting in the starter tractor.
        static ItemStorage InTractor()
        {
            string data = Game.FreePlayData();
            Game.Start(data);
            Game.Run("click NewGameButton", "frames 10", "move Player 0 0 17", "wait 1", "click EnterButton", "frames 2");
            return Game.Controller<PlayerController>().currentCar.transform.Find("Storage").GetComponent<ItemStorage>();
        }

        static ItemStorage Storage(string name) => GameObject.Find(name).GetComponent<ItemStorage>();

        [Fact]
        public void ProductBoughtByDragMovedToBarnSoldAndDestroyed()
        {
            ItemStorage car = InTractor();
            GoldController gold = Game.Controller<GoldController>();
            int start = gold.gold;
            // The shop is at (30, 0). Gasoline goes into slot 0 and seeds into slot 1, then the
            // seeds are dragged to the sell slot.
            Game.Run("move Tractor(Clone) 30 0 0", "frames 5", "drag BuyGasoline ShopCarSlot0", "click YesButton",
                "drag BuySeedsWheat ShopCarSlot1", "click YesButton", "drag ShopCarSlot1Item SellSlot", "frames 2");
            // 100 for gasoline and 50 for seeds spent, 20 back for the sold seeds, a net 130
            // spent.
            Assert.Equal(start - 100 - 50 + 20, gold.gold);
            Assert.Equal(ProductType.Gasoline, car.GetProducts().Single().productType);

            Game.Run("click CloseShopButton", "move Tractor(Clone) -30 0 0", "frames 5");
            Assert.True(Game.Shown<AmbarScreen>());
            ItemStorage barn = Game.Controller<ItemStorageDataController>().itemStorageDatas[0].storage;
            // Moves the gasoline into barn slot 3, then confirms dropping the item in barn slot 0.
            Game.Run("drag CarSlot0Item BarnSlot3", "frames 2", "drag BarnSlot0Item DropSlot", "click YesButton", "frames 2");
            Assert.Empty(car.GetProducts());
            Assert.True(Game.Shown<AmbarScreen>());
            // The barn started with 3 wheat seeds. Dropping one leaves 2, followed by the moved
            // gasoline.
            Assert.Equal(new[] { ProductType.SeedsWheat, ProductType.SeedsWheat, ProductType.Gasoline }, barn.GetProducts().Select(p => p.productType));
        }

        [Fact]
        public void GasolineBoughtIntoTheGasTankSlotFillsTheTank()
        {
            InTractor();
            GasTank tank = Game.Controller<PlayerController>().currentCar.GetComponentInChildren<GasTank>();
            // Half empty, so the purchase can be seen to fill the tank.
            tank.currentAmount = 50f;
            // Opens the shop's next car storage page before dragging, so the gasoline goes into
            // the tank rather than the car storage.
            Game.Run("wait 1", "move Tractor(Clone) 30 0 0", "frames 5", "click NextShopCarStorageButton", "drag BuyGasoline ShopCarSlot0", "click YesButton");
            Assert.Equal(100f, tank.currentAmount);
        }

        [Fact]
        public void ShopRefusesPastMaxLockedRankAndWithoutGold()
        {
            ItemStorage car = InTractor();
            GoldController gold = Game.Controller<GoldController>();
            Game.Run("move Tractor(Clone) 30 0 0", "frames 5");
            Product gas = ProductData.instance.GetProductByType(ProductType.Gasoline);
            // Reaching the maximum bought amount makes the shop refuse: no gold taken, nothing
            // added.
            gas.boughtAmount = gas.maxBoughtAmount;
            int start = gold.gold;
            Game.Run("drag BuyGasoline ShopCarSlot0", "click YesButton");
            Assert.Equal(start, gold.gold);
            Assert.Empty(car.GetProducts());

            // Gasoline has no lock object. Pig food is locked, and clicking its lock names the
            // rank Farmer 2.
            Assert.Null(GameObject.Find("LockGasoline"));
            Game.Run("click LockPigsFood");
            Assert.Contains("Farmer 2", GameObject.Find("DialogMessage").GetComponent<UnityEngine.UI.Text>().text);

            gas.boughtAmount = 0;
            // 10 gold is less than gasoline's price, so the purchase is refused.
            gold.SetGold(10);
            Game.Run("drag BuyGasoline ShopCarSlot0", "click YesButton");
            Assert.Equal(10, gold.gold);
            Assert.Empty(car.GetProducts());
        }

        [Fact]
        public void DealerSpawnsBoughtTractorOnFreeParkingPlaceOnlyWhileOneIsFree()
        {
            InTractor();
            VehicleDataController vehicles = Game.Controller<VehicleDataController>();
            GoldController gold = Game.Controller<GoldController>();
            int start = gold.gold;
            // The dealer is at (0, −40). Category 0 holds the tractor, which costs 500.
            Game.Run("move Tractor(Clone) 0 0 -40", "frames 5", "click Category0", "frames 2", "click BuyTractor", "click YesButton", "frames 3");
            Assert.Equal(start - 500, gold.gold);
            // The starter tractor, the harvester and the new one. The new tractor stands on
            // ParkingPlace0 with a full tank.
            Assert.Equal(3, vehicles.vehicles.Count);
            Assert.Equal(GameObject.Find("ParkingPlace0").transform.position, vehicles.vehicles[2].transform.position);
            Assert.Equal(100f, vehicles.vehicles[2].GetComponentInChildren<GasTank>().currentAmount);

            // The plough is an implement, so it is listed in vehicleItems and takes ParkingPlace1.
            Game.Run("click BuyPlough", "click YesButton", "frames 3");
            Assert.Equal(GameObject.Find("ParkingPlace1").transform.position, vehicles.vehicleItems.Last().transform.position);
            int left = gold.gold;
            // Both parking places are taken now, so a second tractor costs nothing and does not
            // spawn.
            Game.Run("click BuyTractor", "click YesButton", "frames 3");
            Assert.Equal(left, gold.gold);
            Assert.Equal(3, vehicles.vehicles.Count);
        }

        [Fact]
        public void DealerTileShowsAndChecksTheWheelDiscountedCost()
        {
            InTractor();
            Game.Run("move Tractor(Clone) 0 0 -40", "frames 5");
            Game.Controller<GoldController>().SetGold(300);
            // A 50 % wheel discount turns the tractor's 500 into 250. That fits within 300 gold,
            // so the button stays interactable.
            VALRABEX.Plugins.Rewards.RewardSpinUIHandler.Instance.curDiscount = 50;
            Game.Run("click Category0", "frames 2");
            Assert.True(Game.Button("BuyTractor").interactable);
            Assert.Equal("250", Game.Button("BuyTractor").transform.parent.Find("Cost").GetComponent<UnityEngine.UI.Text>().text);
        }

        // With the two starting types and two more, "all vehicles bought" comes with the second of them.
        [Fact]
        public void AllVehiclesBoughtComesOnceEveryTypeIsOwned()
        {
            InTractor();
            VehicleDataController vehicles = Game.Controller<VehicleDataController>();
            // Keeps the first two prefabs and adds two built cars, so four types count as the full
            // set.
            vehicles.vehiclesPrefabs = vehicles.vehiclesPrefabs.Take(2).Append(Example.Scenes.Car("Kirovec", CarType.Kirovec))
                .Append(Example.Scenes.Car("Quadtrac", CarType.Case_Qudtrac)).ToArray();
            int raised = 0;
            vehicles.allVehiclesBought += () => raised++;
            vehicles.SpawnVehicleByType(CarType.Kirovec, new Vector3(15f, 0f, -40f), Vector3.zero);
            Assert.Equal(0, raised);
            vehicles.SpawnVehicleByType(CarType.Case_Qudtrac, new Vector3(25f, 0f, -40f), Vector3.zero);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void UploadZoneTakesTheCarsLoadAndMilkZoneGivesFullTanksOnly()
        {
            ItemStorage car = InTractor();
            car.AddProduct(ProductType.Wheat, 1f);
            car.AddProduct(ProductType.Wheat, 0.5f);
            // The upload zone is at (0, −80). It takes only full units: the 1.0 wheat goes and the
            // 0.5 stays in the car.
            Game.Run("move Tractor(Clone) 0 0 -80", "frames 3");
            Assert.Equal(new[] { 1f }, Storage("UploadZoneStorage").GetProducts().Select(p => p.percents));
            Assert.Equal(new[] { 0.5f }, car.GetProducts().Select(p => p.percents));

            ItemStorage milk = Storage("MilkZoneStorage");
            milk.AddProduct(ProductType.Milk, 0.5f);
            // The milk zone is at (−30, −80). With half a tank it refuses with a message and gives
            // nothing.
            Game.Run("move Tractor(Clone) -30 0 -80", "frames 3");
            Assert.Equal("Milking machine is not full yet", (Game.Controller<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).textMsg.text);
            milk.AddProduct(ProductType.Milk, 0.5f);
            // Leaving and re-entering the zone triggers it again, now with a full tank to give.
            Game.Run("move Tractor(Clone) 0 0 0", "frames 3", "move Tractor(Clone) -30 0 -80", "frames 3");
            Assert.Empty(milk.GetProducts());
            Assert.Equal(1, car.GetProductCountByType(ProductType.Milk));
        }

        // The harvester's body and header both enter the zone; it gives one load per visit.
        [Fact]
        public void UploadZoneTakesOneLoadFromACarWithTwoColliders()
        {
            Game.Start(Game.FreePlayData());
            Game.Run("click NewGameButton", "frames 10", "move Player 8 0 15", "frames 40", "click EnterButton", "frames 2",
                "move Harvester(Clone) 0 0 -80", "frames 3");
            Assert.Single(Storage("UploadZoneStorage").GetProducts());
        }

        // A zone that uploads step by step takes each of its product types from the car.
        [Fact]
        public void StepByStepUploadZoneTakesEveryProductType()
        {
            ItemStorage car = InTractor();
            // Switched to step-by-step mode. The 4 s wait gives it time to take both products.
            GameObject.Find("UploadZone").GetComponent<AutoUploadZone>().isMomentalUploadZone = false;
            car.AddProduct(ProductType.Wheat, 1f);
            car.AddProduct(ProductType.SeedsWheat, 1f);
            Game.Run("move Tractor(Clone) 0 0 -80", "wait 4");
            Assert.Empty(car.GetProducts());
            Assert.Equal(new[] { ProductType.Wheat, ProductType.SeedsWheat }, Storage("UploadZoneStorage").GetProducts().Select(p => p.productType));
        }

        [Fact]
        public void FoodMakerMixesFeedAndRefusesWrongProportions()
        {
            InTractor();
            ItemStorage feed = Storage("FeedMixerStorage");
            FoodMaker maker = feed.GetComponentInParent<FoodMaker>();
            // After one bale, pig food is refused. After a second bale, a third bale is refused.
            feed.AddProduct(ProductType.Bale, 1f);
            Assert.False(maker.IsCanUploadToStorage(ProductType.PigsFood));
            feed.AddProduct(ProductType.Bale, 1f);
            Assert.False(maker.IsCanUploadToStorage(ProductType.Bale));
            feed.AddProduct(ProductType.Silos, 1f);
            // Two bales plus silage combine into a single cow feed, after which silage is refused.
            Assert.Equal(ProductType.CowsFood, feed.GetProducts().Single().productType);
            Assert.False(maker.IsCanUploadToStorage(ProductType.Silos));

            feed.RemoveAllProducts();
            feed.AddProduct(ProductType.PigsFood, 1f);
            feed.AddProduct(ProductType.Silos, 1f);
            // Pig food plus silage combine into complete pig feed.
            Assert.Equal(ProductType.PigsFoodComplete, feed.GetProducts().Single().productType);
        }

        [Fact]
        public void StorageRulesAndOverflowPaidBack()
        {
            ItemStorage car = InTractor();
            ItemStorage seeds = new GameObject("Seeds").AddComponent<ItemStorage>();
            seeds.storageType = StorageType.Seeds;
            // A Seeds-type storage takes seeds but not wheat.
            Assert.True(ItemStorage.GetPossibilityToTake(seeds, ProductType.SeedsWheat));
            Assert.False(ItemStorage.GetPossibilityToTake(seeds, ProductType.Wheat));
            // A type in unacceptableProductTypes is refused even when the storage type would
            // accept it.
            seeds.unacceptableProductTypes = new[] { ProductType.SeedsWheat };
            Assert.False(ItemStorage.GetPossibilityToTake(seeds, ProductType.SeedsWheat));
            Assert.False(ItemStorage.GetPossibilityToTake(car, ProductType.Cow));

            // A full car storage with one half-full gasoline: buying one more fills it and pays back
            // the half; a full slot of another product takes nothing.
            GoldController gold = Game.Controller<GoldController>();
            // Half a gasoline plus 3 wheat fill the car storage's slots.
            car.AddProduct(ProductType.Gasoline, 0.5f);
            for (int i = 0; i < 3; i++) car.AddProduct(ProductType.Wheat, 1f);
            Game.Run("move Tractor(Clone) 30 0 0", "frames 5");
            int start = gold.gold;
            Game.Run("drag BuyGasoline ShopCarSlot0", "click YesButton");
            // Buying 1 gasoline into the half-full slot fills it to 1.0. The 0.5 that did not fit
            // is paid back as 50.
            Assert.Equal(start - 100 + 50, gold.gold);
            Assert.Equal(1f, car.GetProducts()[0].percents);

            // Slot 3 holds a full wheat, so the seeds bought into it are not taken and gold stays
            // at start − 50.
            Game.Run("drag BuySeedsWheat ShopCarSlot3", "frames 2");
            Assert.Equal(start - 50, gold.gold);
        }

        // Moving a product the start storage lacks moves nothing back from the end storage.
        [Fact]
        public void StorageMovesNothingOfAProductItLacks()
        {
            ItemStorage car = InTractor();
            ItemStorage barn = Game.Controller<ItemStorageDataController>().itemStorageDatas[0].storage;
            // The car holds no seeds, so the move returns false and the barn keeps its 3.
            Assert.False(ItemStorage.MoveProduct(car, barn, ProductType.SeedsWheat, 1f));
            Assert.Equal(3, barn.GetProductCountByType(ProductType.SeedsWheat));
            Assert.Empty(car.GetProducts());
        }
    }
}
