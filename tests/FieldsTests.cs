// Fields (J7), the hired worker (J8) and the plant-grown notification (J26), through the Farm scene builder.
using System.Linq;
using Farming;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FieldsTests
    {
        /// <summary>
        /// Searches all loaded Field objects by name on every read, so after a restart it finds the
        /// new scene's field rather than a destroyed one; First throws if no Field0 is loaded.
        /// </summary>
        static Field Field0 => Object.FindObjectsOfType<Field>().First(f => f.name == "Field0");

        /// <summary>
        /// Writes the free-play prefs into the given folder, so the caller can later restart on the
        /// same data. It starts a new game and buys Field0 with BuyButton and YesButton, leaving
        /// 1500 gold as the first test checks. The player then enters the tractor, and the
        /// implement lying at 0 0 8 is hitched.
        /// </summary>
        static void FreePlay(string data)
        {
            Game.FreePlayData(data);
            Game.Start(data);
            Game.Run("click NewGameButton", "frames 10", "move Player 7 0 53", "wait 2", "click BuyButton", "click YesButton",
                "move Player 0 0 15", "frames 40", "click EnterButton", "frames 2", "move Tractor(Clone) 0 0 8", "frames 3",
                "click PickUpButton");
            // Ends with the implement switched on, so the next drive over the field works the
            // cells.
            Activate();
        }

        // Turns the car's implement on (throwing one may leave it on or off).
        static void Activate()
        {
            // The click is sent only when isAddonActive is false, so calling this on an already
            // active implement does not switch it off.
            if (!Game.Controller<PlayerController>().currentCar.GetComponent<SomeOwner>().isAddonActive) Game.Run("click activateAddon");
        }

        // Ploughs Field0 with the hitched plough, then swaps it for the seeder.
        static void PloughThenHitchSeeder()
        {
            // Precondition: FreePlay has run, so the tractor carries the implement from 0 0 8. The
            // waits let the pass over Field0 finish. The implement is then thrown down where the
            // tractor stands and the one at 0 0 0 is picked up.
            Game.Run("move Tractor(Clone) 9 0 53", "frames 10", "wait 6", "frames 10", "click ThrowButton", "move Tractor(Clone) 0 0 0", "frames 3",
                "click PickUpButton");
            Activate();
        }

        [Fact]
        public void BuyPloughWrongImplementSowHarvestAndReload()
        {
            // The path is kept so the second Game.Start below resumes from the same saved
            // PlayerPrefs.
            string data = Game.NewData();
            FreePlay(data);
            Assert.True(Field0.isPurchased);
            Assert.Equal(1500, Game.Controller<GoldController>().gold);
            // After this pass Field0 reads LoosenSoil, and the message check below shows the
            // screen's last text is "Wrong equipment".
            Game.Run("move Tractor(Clone) 9 0 53", "frames 10", "wait 6", "frames 10");
            Assert.Equal(Stage.stageType.LoosenSoil, Field0.currentStage);
            Assert.Equal("Wrong equipment", Object.FindObjectOfType<ScreenMessages>().textMsg.text);
            Game.Run("click ThrowButton", "move Tractor(Clone) 0 0 0", "frames 3", "click PickUpButton");
            Activate();
            Game.Run("move Tractor(Clone) 9 0 53", "frames 10");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.plantWheat, c.currentStage));
            // The seeder's first bag is left at a quarter after sowing the whole field.
            Assert.Equal(0.25f, Object.FindObjectOfType<Seeder>().itemStorage.GetProducts().First().percents);
            // The implement is switched off and the player leaves the car before quitting;
            // PlayerPrefs.Save persists the sown state for the Continue below.
            Game.Run("click activateAddon", "click ExitButton", "frames 2", "quit");
            PlayerPrefs.Save();

            Game.Start(data);
            Game.Run("click ContinueButton", "frames 10", "move Player 7 0 53", "wait 2");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.plantWheat, c.currentStage));
            // The booster count is set directly before the confirmation at the field; the
            // assertion after it checks that Field0's own stage is still plantWheat.
            Game.Controller<GoldController>().boosters = 1;
            Game.Run("move Player 0 0 40", "frames 3", "move Player 7 0 53", "frames 3", "click YesButton", "frames 2");
            Assert.Equal(Stage.stageType.plantWheat, Field0.currentStage);
            // The player walks to the harvester at 8 0 15, enters it, switches on its header and
            // drives over Field0.
            Game.Run("move Player 8 0 15", "frames 40", "click EnterButton", "frames 2", "click activateAddon", "move Harvester(Clone) 9 0 54", "frames 10");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.None, c.currentStage));
            // Harvesting resets every cell to None and leaves a wheat bag at 0.75 in the
            // harvester.
            Assert.Contains(Object.FindObjectOfType<Harvester>().GetStorage().GetProducts(), p => p.productType == ProductType.Wheat && p.percents == 0.75f);
        }

        [Fact]
        public void RejectedSeederPassesLeaveTheCellToBeSownLater()
        {
            FreePlay(Game.NewData());
            // A short first pass at x 5 with the hitched implement, then that implement is thrown
            // down at 0 0 8 and the one at 0 0 0 is hitched.
            Game.Run("move Tractor(Clone) 5 0 53", "frames 10", "move Tractor(Clone) 0 0 8", "frames 3", "click ThrowButton", "move Tractor(Clone) 0 0 0",
                "frames 3", "click PickUpButton");
            Activate();
            Game.Run("move Tractor(Clone) 5 0 53", "frames 10");
            // The first seeder pass is refused with this message, and the second, at x 11, with
            // "Wrong equipment"; neither plants anything, as the cellPlant check shows.
            Assert.Equal("This field is under crop already", Object.FindObjectOfType<ScreenMessages>().textMsg.text);
            Game.Run("move Tractor(Clone) 11 0 53", "frames 10");
            Assert.Equal("Wrong equipment", Object.FindObjectOfType<ScreenMessages>().textMsg.text);
            Assert.All(Field0.fieldCell, c => Assert.Null(c.cellPlant));
            // Swaps back to the implement at 0 0 8, so that PloughThenHitchSeeder starts from the
            // state it expects.
            Game.Run("move Tractor(Clone) 0 0 0", "frames 3", "click ThrowButton", "move Tractor(Clone) 0 0 8", "frames 3", "click PickUpButton");
            Activate();
            PloughThenHitchSeeder();
            Game.Run("move Tractor(Clone) 9 0 53", "frames 10");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.plantWheat, c.currentStage));
        }

        [Fact]
        public void HiredWorkerSowsTheRestOfTheField()
        {
            FreePlay(Game.NewData());
            PloughThenHitchSeeder();
            // A partial pass at x 8 leaves the field unfinished, which is when the employee action
            // offers to sow it.
            Game.Run("move Tractor(Clone) 8 0 53", "frames 10");
            Assert.Equal("Sow the field", Object.FindObjectOfType<ScreenControl>().employeeActionText.text);
            bool ended = false;
            // The handler is static, so it is cleared at the end; Game.Start only drops handlers
            // whose target is a destroyed Unity object, and this lambda's target is not one, so it
            // would otherwise outlive the test.
            EmployesController.onEndFieldProcess = () => ended = true;
            Game.Run("click EmployeeButton", "click YesButton", "frames 2");
            // Hiring the worker takes the player out of the car.
            Assert.Null(Game.Controller<PlayerController>().currentCar);
            Game.Run("wait 11");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.plantWheat, c.currentStage));
            Assert.True(ended);
            EmployesController.onEndFieldProcess = null;
        }

        [Fact]
        public void HiredWorkerHarvestsIntoTheHarvester()
        {
            FreePlay(Game.NewData());
            PloughThenHitchSeeder();
            // After sowing, 61 seconds of game time pass before the player leaves the tractor and
            // takes the harvester. A partial pass at x 10 is made, then the worker is hired to
            // finish the field.
            Game.Run("move Tractor(Clone) 9 0 53", "frames 10", "wait 61", "click ExitButton", "frames 2", "move Player 8 0 15", "frames 40",
                "click EnterButton", "frames 2", "click activateAddon", "move Harvester(Clone) 10 0 54", "frames 10", "click EmployeeButton",
                "click YesButton", "frames 2", "wait 11");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.None, c.currentStage));
            Assert.Contains(Object.FindObjectOfType<Harvester>().GetStorage().GetProducts(), p => p.productType == ProductType.Wheat && p.percents == 0.75f);
        }

        [Fact]
        public void SeederWithoutSeedsAndFullHarvesterLeaveTheCells()
        {
            FreePlay(Game.NewData());
            PloughThenHitchSeeder();
            ItemStorage seeds = Object.FindObjectOfType<Seeder>().itemStorage;
            // Emptying the seeder makes the next pass leave every cell at LoosenSoil instead of
            // sowing it.
            seeds.RemoveAllProducts();
            Game.Run("move Tractor(Clone) 9 0 53", "frames 10");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.LoosenSoil, c.currentStage));
            // One full bag is added back. The tractor then drives off to 8 0 40 and returns, so
            // the field is passed over again and sown.
            seeds.AddProduct(ProductType.SeedsWheat, 1f);
            Game.Run("move Tractor(Clone) 8 0 40", "frames 3", "move Tractor(Clone) 9 0 53", "frames 10", "wait 61", "click ExitButton", "frames 2",
                "move Player 8 0 15", "frames 40", "click EnterButton", "frames 2", "click activateAddon");
            ItemStorage storage = Object.FindObjectOfType<Harvester>().GetStorage();
            // Adds full wheat bags up to maxProductCount, so the harvester has no room; the pass
            // below then leaves every cell at plantWheat.
            for (int i = 0; i < storage.maxProductCount; i++) storage.AddProduct(ProductType.Wheat, 1f);
            Game.Run("move Harvester(Clone) 9 0 54", "frames 10");
            Assert.All(Field0.fieldCell, c => Assert.Equal(Stage.stageType.plantWheat, c.currentStage));
        }

        [Fact]
        public void StageLookupPassesOverCulturesWithoutTheCurrentStageAndStartsOverAfterTheLast()
        {
            Game.Start(Game.FreePlayData());
            Game.Run("click NewGameButton", "frames 10");
            FieldsController fields = Game.Controller<FieldsController>();
            // The first ExtendedStageLibrary among the controller's libraries; the test edits its
            // cultures list in place.
            ExtendedStageLibrary meadow = fields.stageLibrarys.OfType<ExtendedStageLibrary>().First();
            // A culture with only plantGrass and makeBales, and no harvestingGrass stage, goes in
            // front. The lookups below must pass over it and reach the original first culture, now
            // at index 1.
            meadow.cultures.Insert(0, new ExtendedCulture { stages = new System.Collections.Generic.List<CultureStageData> {
                new CultureStageData { stage = Stage.stageType.plantGrass }, new CultureStageData { stage = Stage.stageType.makeBales } } });
            Assert.True(fields.isLibraryContainsStages(Stage.stageType.harvestingGrass, Stage.stageType.makeBales, FieldType.Grass, out FieldObject bale));
            Assert.Equal(FieldObject.FieldObjectType.bale, bale.fieldObjectType);
            Assert.True(fields.isLibraryContainsStages(Stage.stageType.harvestingGrass, Stage.stageType.None, FieldType.Grass, out FieldObject cut));
            // With None as the second stage, the object returned is the one on stage index 1 of
            // the culture that was first before the insert.
            Assert.Same(meadow.cultures[1].stages[1].obj, cut);
            // Asking what follows harvestingWheat on a Default field gives LoosenSoil, as if
            // starting over at the first stage.
            Assert.Equal(Stage.stageType.LoosenSoil, fields.GetMostLikelyNextStage(Stage.stageType.harvestingWheat, FieldType.Default).stageType);
        }
    }
}
