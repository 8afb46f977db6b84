// Wholesale market and production (J13, J14), through the Farm scene builder.
using System;
using System.IO;
using System.Linq;
using Example;
using Farming;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds a fresh free-play game, drives it with scripted commands, and then checks
    /// prices, storages, gold or PlayerPrefs. The tests that restart keep the data path returned by
    /// FreePlay and pass it to Game.Start again, followed by Continue.
    /// </summary>
    public class ProductionTests
    {
        /// <summary>
        /// DateTimeSaver key for the time the wholesale prices were last advanced. Moving it back
        /// simulates time spent away from the game.
        /// </summary>
        const string TimeKey = "wholesaleControllerDT";
        /// <summary>
        /// Looks up the price data of one product type. First throws if the controller holds no
        /// data for that type.
        /// </summary>
        static WholesaleProductData Prices(ProductType type) =>
            Game.Controller<WholesaleController>().GetWholesaleProductDatas().First(d => d.type == type);
        /// <summary>
        /// GameObject.Find returns null when no object has that name, so GetComponent would then
        /// throw.
        /// </summary>
        static ItemStorage Storage(string name) => GameObject.Find(name).GetComponent<ItemStorage>();
        /// <summary>
        /// Looks the harvester up again on every read, so callers always get its current transform.
        /// </summary>
        static Vehicle Harvester => UnityEngine.Object.FindObjectsOfType<Vehicle>().First(v => v.carType == CarType.Harvester);
        static int Gold => Game.Controller<GoldController>().gold;

        /// <summary>
        /// Starts the game on freshly built free-play data and clicks New Game. It returns the data
        /// path so a test can start the same save again and Continue from it.
        /// </summary>
        static string FreePlay()
        {
            string data = Game.FreePlayData();
            Game.Start(data);
            Game.Run("click NewGameButton", "frames 10");
            return data;
        }

        /// <summary>
        /// Walks the player to a point 5 units short of the harvester on z and waits 40 frames so
        /// the enter button can appear. It then gets in and drives to (x, z); the last 5 frames let
        /// the zone at the destination react.
        /// </summary>
        static void DriveHarvesterTo(float x, float z)
        {
            Vector3 p = Harvester.transform.position;
            Game.Run($"move Player {p.x} 0 {p.z - 5}", "frames 40", "click EnterButton", "frames 2", $"move {Harvester.name} {x} 0 {z}", "frames 5");
        }

        /// <summary>
        /// The first click on the info button shows the first-time dialog instead of the chart.
        /// After Yes the chart opens, and a later open skips the dialog. Wheat's range is 80 to
        /// 200. Key 100 of the walk is the current price, and the product's sell price matches it.
        /// The line has 100 points, and there are 3 buttons for switching product.
        /// </summary>
        [Fact]
        public void ChartShowsRangeAndCurrentPriceAfterTheFirstTimeDialog()
        {
            FreePlay();
            Game.Run("click WholesaleInfoButton");
            Assert.True(Game.Shown<ScreenNewDialog>() && !Game.Shown<ScreenWholesaleInfo>());
            Game.Run("click YesButton");
            Assert.True(Game.Shown<ScreenWholesaleInfo>());
            WholesaleProductData wheat = Prices(ProductType.Wheat);
            Assert.Equal(("80", "200"), (Game.Text("minCostText"), Game.Text("maxCostText")));
            Assert.Equal(wheat.GetKeyById(100).value.ToString(), Game.Text("costText"));
            Assert.Equal(wheat.GetKeyById(100).value, ProductData.instance.GetProductByType(ProductType.Wheat).sellCost);
            Assert.Equal(100, UnityEngine.Object.FindObjectOfType<LineRenderer>().positionCount);
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<WholesaleChangeProductButton>().Length);
            Game.Run("click CloseWholesaleButton", "click WholesaleInfoButton");
            Assert.True(Game.Shown<ScreenWholesaleInfo>() && !Game.Shown<ScreenNewDialog>());
        }

        /// <summary>
        /// The test expects the harvester to arrive carrying 2 wheat ("Wheat X2"), sold for 2 ×
        /// cost. After one unit is added, the bonus price is cost × 1.1 cut to an int by the cast.
        /// For example, a cost of 123 gives 135.3, which becomes 135.
        /// </summary>
        [Fact]
        public void MarketSellsTheCarsGoodsWithAndWithoutTheBonus()
        {
            FreePlay();
            int cost = ProductData.instance.GetProductByType(ProductType.Wheat).sellCost;
            ItemStorage bunker = Harvester.transform.Find("Storage").GetComponent<ItemStorage>();
            DriveHarvesterTo(120f, 0f);
            Assert.True(Game.Shown<ScreenSellDialog>());
            Assert.Equal(("Wheat X2", (2 * cost).ToString()), (Game.Text("SellProduct"), Game.Text("SellCost")));
            int gold = Gold;
            Game.Run("click SellButton");
            Assert.Equal(gold + 2 * cost, Gold);
            Assert.Equal(0, bunker.GetProductCountByType(ProductType.Wheat));

            bunker.AddProduct(ProductType.Wheat, 1f);
            // Driving out to z 30 and back re-enters the market zone, so the sell dialog opens
            // again for the single unit added.
            Game.Run($"move {Harvester.name} 120 0 30", "frames 5", $"move {Harvester.name} 120 0 0", "frames 5");
            Game.Run("click BonusButton");
            gold = Gold;
            Assert.Equal(((int)(cost * 1.1f)).ToString(), Game.Text("SellCost"));
            Game.Run("click SellButton");
            Assert.Equal(gold + (int)(cost * 1.1f), Gold);
        }

        // Run 1 saves the walk; run 2, 1 h 15 min later, reads the file and moves it 5 steps; the
        // part of a step already passed (0 min here, 10 min in the second) counts towards the next.
        [Fact]
        public void PricesWalkOneStepPerQuarterHourFromTheSavedTimeAndFile()
        {
            string data = FreePlay();
            int[] before = Prices(ProductType.Milk).GetKeys().Select(k => k.value).ToArray();
            // Moves the saved time back 4200 s, which is 70 min. That is four whole quarter hours
            // plus 10 min. The walk then shifts by 4 keys (before.Skip(4) equals after.Take(196)),
            // and the saved time ends up about 600 s in the past, keeping the leftover 10 min.
            DateTimeSaver.SetDateTime(TimeKey, DateTimeSaver.GetDateTime(TimeKey, DateTime.Now).AddSeconds(-4200));
            Game.Start(data);
            Game.Run("click ContinueButton", "frames 10");
            int[] after = Prices(ProductType.Milk).GetKeys().Select(k => k.value).ToArray();
            // The walk holds 200 keys after the shift, just as before it.
            Assert.Equal(200, after.Length);
            Assert.Equal(before.Skip(4), after.Take(196));
            Assert.InRange(DateTimeSaver.GetDifferenceInSeconds(TimeKey), 599, 603);
            // After loading, key 100 of the shifted walk is again the product's sell price.
            Assert.Equal(after[100], ProductData.instance.GetProductByType(ProductType.Milk).sellCost);

            // Adds 300 s to the roughly 600 s already counted, which makes 900 s, exactly one
            // quarter hour. So the second Continue shifts the walk by one key.
            DateTimeSaver.SetDateTime(TimeKey, DateTimeSaver.GetDateTime(TimeKey, DateTime.Now).AddSeconds(-300));
            Game.Start(data);
            Game.Run("click ContinueButton", "frames 10");
            Assert.Equal(after.Skip(1), Prices(ProductType.Milk).GetKeys().Select(k => k.value).Take(199));
        }

        // Past the 200 steps the walk holds, it starts anew from a price inside each range.
        [Fact]
        public void PricesAfterALongAbsenceRestartInsideTheRange()
        {
            string data = FreePlay();
            // 60 h is 240 quarter hours, which is more steps than the 200 the walk holds.
            DateTimeSaver.SetDateTime(TimeKey, DateTime.Now.AddHours(-60));
            Game.Start(data);
            Game.Run("click ContinueButton", "frames 10");
            foreach (WholesaleProductData prices in Game.Controller<WholesaleController>().GetWholesaleProductDatas())
                Assert.InRange(prices.GetSteps()[0].valueBefore, prices.minSellCost, prices.maxSellcost);
        }

        // Below the minimum the walk turns upward, above the maximum downward.
        [Theory]
        [InlineData(-1, true)]
        [InlineData(1, false)]
        public void PricesPastABoundTurnBack(int direction, bool up)
        {
            string data = FreePlay();
            WholesaleController wholesale = Game.Controller<WholesaleController>();
            // Build.Set assigns the named fields. The setter gets one entry that always applies
            // (chance 1) and moves by `direction`, and the controller is then given this setter.
            WholesaleValueSetter setter = new WholesaleValueSetter();
            Build.Set(setter, "datas", new[] { new ValueSetterData { value = direction, chance = 1f } });
            Build.Set(wholesale, "valueSetter", setter);
            // Removing the saved price file leaves LoadData no walk to read, so it builds a new
            // one with the forced setter.
            File.Delete(data + "/WholesalesData_v1_0.dat");
            wholesale.LoadData();
            WholesaleProductData wheat = Prices(ProductType.Wheat);
            Assert.Equal((up, !up), (wheat.isUpTendention, wheat.isDownTendention));
            // By key 199 the forced walk has gone past the bound: below 80 for −1, above 200 for
            // +1.
            Assert.True(up ? wheat.GetKeyById(199).value < 80 : wheat.GetKeyById(199).value > 200);
        }

        /// <summary>
        /// The winery input starts with 2 sugar. The harvester's delivery at (120, 40) gives 1 wine
        /// box, uses 1 sugar and leaves no grapes. Once the sugar is removed, added grapes stay in
        /// the input and no second box appears.
        /// </summary>
        [Fact]
        public void WineryMakesWineFromDeliveredGrapesAndRefusesWithoutSugar()
        {
            FreePlay();
            ItemStorage input = Storage("WineryInput"), output = Storage("WineryOutput");
            Assert.Equal(2, input.GetProductCountByType(ProductType.Sugar));
            DriveHarvesterTo(120f, 40f);
            Assert.Equal(1, output.GetProductCountByType(ProductType.RedWineBox));
            Assert.Equal((1, 0), (input.GetProductCountByType(ProductType.Sugar), input.GetProductCountByType(ProductType.RedGrapesBox)));
            Assert.Equal("Wine fermentation is done!", Game.Text("textMsg"));

            input.RemoveProductByType(ProductType.Sugar);
            input.AddProduct(ProductType.RedGrapesBox, 1f);
            Assert.Equal(1, output.GetProductCountByType(ProductType.RedWineBox));
            Assert.Equal(1, input.GetProductCountByType(ProductType.RedGrapesBox));
        }

        // The milk farm fills both slots of its output (the last one partly filled before), the
        // egg farm lays from the feed it eats; their progress is in PlayerPrefs.
        [Fact]
        public void FarmsTurnFeedIntoMilkAndEggs()
        {
            FreePlay();
            // 15 s of game time, enough for both farms to produce.
            Game.Run("wait 15");
            Assert.Equal(new[] { 1f, 1f }, Storage("MilkFarmOutput").GetProducts().Select(p => p.percents));
            // The last argument compares to 3 decimals, which allows for float error in the 0.6 of
            // cow feed left.
            Assert.Equal(0.6f, Storage("MilkFarmInput").GetProducts().Single(p => p.productType == ProductType.CowsFood).percents, 3);
            Assert.True(PlayerPrefs.HasKey("milkFarm_curFoodSpend"));
            Assert.True(Storage("EggFarmOutput").GetProductCountByType(ProductType.ChickenEggs) > 0);
            // The single feed product in the egg farm input has been partly eaten.
            Assert.True(Storage("EggFarmInput").GetProducts().Single().percents < 1f);
            Assert.True(PlayerPrefs.HasKey("eggFarm0timer"));
        }

        // The pig farm's feeder mixes its first-run fodder and silage into feed, on which the pigs
        // multiply.
        [Fact]
        public void PigsMultiplyOnTheFeedTheFeederMixes()
        {
            FreePlay();
            // The feeder's first-run fodder and silage have already been mixed into one complete
            // pig feed.
            Assert.Equal(ProductType.PigsFoodComplete, Storage("PigFarmInput").GetProducts().Single().productType);
            // The farm starts with 2 pigs. After 5 s on the feed it has 3.
            Assert.Equal(2, Storage("PigFarmOutput").GetProductCountByType(ProductType.Pig));
            Game.Run("wait 5");
            Assert.Equal(3, Storage("PigFarmOutput").GetProductCountByType(ProductType.Pig));
        }

        // A pig farm left with an empty feeder eats the fodder and then the silage brought to it
        // after a Continue, and the pigs multiply on it.
        [Fact]
        public void PigFarmLeftWithAnEmptyFeederEatsFeedBroughtAfterContinue()
        {
            string data = FreePlay();
            // Empties the feeder before quitting, so the save holds an empty input.
            Storage("PigFarmInput").RemoveAllProducts();
            Game.Run("wait 2", "quit");
            // Flushes PlayerPrefs so the next Game.Start reads what this run wrote.
            PlayerPrefs.Save();

            Game.Start(data);
            Game.Run("click ContinueButton", "frames 10");
            Storage("PigFarmInput").AddProduct(ProductType.PigsFood, 1f);
            // Two frames between the fodder and the silage, so they arrive as separate deliveries.
            Game.Run("frames 2");
            Storage("PigFarmInput").AddProduct(ProductType.Silos, 1f);
            Game.Run("wait 5");
            Assert.Equal(3, Storage("PigFarmOutput").GetProductCountByType(ProductType.Pig));
        }
    

        // The loader's crushed mass is unloaded at the pit's zone, the leveler levels it, 5 s later it
        // is silage, and the loader takes it out (a tractor with a harvesting implement works only
        // with a trailer on); the stage is kept in PlayerPrefs.
        [Fact]
        public void SiloPitTurnsUnloadedCrushedMassLeveledToSilageTakenByTheLoader()
        {
            FreePlay();
            SiloPit pit = UnityEngine.Object.FindObjectOfType<SiloPit>();
            // Gets into the tractor, attaches a trailer at (8, 16.5), picks up what lies at (0,
            // −8), and unloads it at the pit zone (60, 30).
            Game.Run("move Player 0 0 17", "wait 1", "click EnterButton", "frames 2", "move Tractor(Clone) 8 0 16.5", "frames 3",
                "click AddTrailerButton", "move Tractor(Clone) 0 0 -8", "frames 3", "click PickUpButton",
                "move Tractor(Clone) 60 0 30", "frames 3", "click upload", "click ThrowButton");
            Assert.Equal(Stage.stageType.fillCrushedMass, pit.currentStage);
            Assert.Equal(ProductType.CrushedMass, Storage("SiloPitInput").GetProducts().Single().productType);
            // Picks up the implement at (8, 0), switches it on and drives over the pit at (61, 37)
            // for 10 frames to level the mass.
            Game.Run("move Tractor(Clone) 8 0 0", "frames 3", "click PickUpButton", "click activateAddon", "move Tractor(Clone) 61 0 37", "frames 10");
            Assert.Equal(Stage.stageType.makeSilos, pit.currentStage);
            // Waits 6 s, past the 5 s the silage needs. The stage is then stored as an int under
            // siloPit_CurrentStage.
            Game.Run("wait 6");
            Assert.Equal((int)Stage.stageType.harvestingSilos, PlayerPrefs.GetInt("siloPit_CurrentStage"));
            Assert.Equal(ProductType.Silos, Storage("SiloPitOutput").GetProducts().Single().productType);
            // Switches the implement off and drops it, then picks up the loader at the pit zone
            // and runs it over the pit to take the silage out.
            Game.Run("click activateAddon", "click ThrowButton", "move Tractor(Clone) 60 0 30", "frames 3", "click PickUpButton",
                "click activateAddon", "move Tractor(Clone) 61 0 37", "frames 10");
            Assert.Equal(Stage.stageType.None, pit.currentStage);
            Assert.Empty(Storage("SiloPitOutput").GetProducts());
            // The loader's storage now holds exactly one full unit of silage.
            Assert.Equal(1f, GameObject.Find("SilageLoader(Clone)").GetComponentInChildren<ItemStorage>().GetProducts().Single(p => p.productType == ProductType.Silos).percents);
        }

        // A price file that cannot be read is replaced by a fresh walk, which the next start reads.
        [Fact]
        public void UnreadablePriceFileIsReplacedAndReadNextStart()
        {
            string data = Game.FreePlayData();
            // Overwrites the price file with text that cannot be parsed as a walk.
            File.WriteAllText(data + "/WholesalesData_v1_0.dat", "garbage");
            Game.Start(data);
            Game.Run("click NewGameButton", "frames 10");
            int[] first = Prices(ProductType.Wheat).GetKeys().Select(k => k.value).ToArray();
            // The second start reads the file that the first start wrote, so the wheat walk is
            // identical.
            Game.Start(data);
            Game.Run("click ContinueButton", "frames 10");
            Assert.Equal(first, Prices(ProductType.Wheat).GetKeys().Select(k => k.value));
        }
    }
}
