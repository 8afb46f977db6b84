/*
 * Plays and probes the tutorial missions. Most tests start a mission from its menu button with the
 * levels up to it unlocked, read through its slides, then drive the tractor with commands. They
 * check which task is current through MissionController, and whether the victory screen shows.
 * Some tests call task, event and dialog methods directly instead of playing, to test task
 * ordering, repeat counts and tutorial completion.
 */
using System.IO;
using System.Linq;
using Farming;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MissionsTests
    {
        /// <summary>
        /// Read through Game.Controller each time, so it stays valid after a scene reload.
        /// </summary>
        static MissionController Missions => Game.Controller<MissionController>();
        static Farming.Task Current => Missions.currentMission.currentTask;

        // Starts mission `level` from the menu, with the levels up to it unlocked, and reads
        // through its slides.
        static void StartMission(int level)
        {
            string data = Game.NewData();
            File.WriteAllText(System.IO.Path.Combine(data, "PlayerPrefs.txt"), $"i\tUNLOCKED_LEVEL\t{level}\ni\tisHasStartedBefore\t1\n");
            Game.Start(data);
            // Mission n is started by the button Level(n + 1), and the loop clicks until no slide
            // screen is shown.
            Game.Run("click Level" + (level + 1), "frames 10");
            while (Game.Shown<ScreenMissionText>()) Game.Run("click NextSlideButton");
        }

        /// <summary>
        /// The player is moved far off to z -30 first, then beside the tractor at 8 0 0, before
        /// EnterButton.
        /// </summary>
        static void EnterTractor() => Game.Run("move Player 0 0 -30", "frames 3", "move Player 8 0 0", "wait 1", "click EnterButton");

        [Fact]
        public void FirstMissionPlayedToVictoryUnlocksTheNextLevel()
        {
            StartMission(0);
            Game.Run("click PauseButton");
            Assert.Equal("FIRST DRIVE", ((ScreenPause)Game.Controller<GUIController>().FindScreen<ScreenPause>()).missionName.text);
            Game.Run("click PlayButton");
            EnterTractor();
            // Leaving and entering again moves the mission past its enter-car and leave-car tasks
            // to the reach task.
            Game.Run("click ExitButton");
            EnterTractor();
            Assert.IsType<TaskReach>(Current);
            // Three drives along x 10 take the tractor through the route to z 60, which ends the
            // mission.
            Game.Run("move Tractor(Clone) 10 0 20", "frames 3", "move Tractor(Clone) 10 0 40", "frames 3", "move Tractor(Clone) 10 0 60", "frames 3");

            Assert.True(Game.Shown<ScreenVictory>());
            // The first victory stores 1 as tutorialCurrentLevel, and back in the menu Level2 is
            // open while Level3 stays locked.
            Assert.Equal(1, PlayerPrefs.GetInt("tutorialCurrentLevel"));
            Game.Run("click MenuButton", "click YesButton", "frames 10");
            Assert.True(Game.Button("Level2").interactable);
            Assert.False(Game.Button("Level3").interactable);
        }

        [Fact]
        public void RouteArrowFollowsTheWayPoints()
        {
            StartMission(0);
            EnterTractor();
            Game.Run("click ExitButton");
            EnterTractor();
            NavigationArrow arrow = Game.Controller<NavigationArrow>();
            Assert.True(arrow.gameObject.activeSelf);
            Assert.Equal("KeyPointYard", arrow.targetPos.name);
            Game.Run("move Tractor(Clone) 10 0 20", "frames 3");
            Assert.Equal("WayPoint2", arrow.targetPos.name);
            Assert.IsType<TaskReach>(Current);
        }

        [Fact]
        public void FuelAndPloughIsWonOnlyWhenTheWholeFieldIsPloughed()
        {
            StartMission(1);
            EnterTractor();
            // The tractor refuels at 30 0 40, then hitches and switches on the implement at 10 0
            // -10. It makes only a partial pass at x 8, so the process-field task is still
            // current.
            Game.Run("move Tractor(Clone) 30 0 40", "frames 3", "click RefillButton", "click YesButton", "frames 5",
                "move Tractor(Clone) 10 0 -10", "frames 3", "click PickUpButton", "click activateAddon", "move Tractor(Clone) 8 0 53", "frames 10", "wait 2");
            Assert.IsType<TaskProcessField>(Current);
            Game.Run("move Tractor(Clone) 9 0 53", "frames 10");
            Assert.All(Object.FindObjectOfType<Field>().fieldCell, c => Assert.Equal(Stage.stageType.LoosenSoil, c.currentStage));
            Assert.True(Game.Shown<ScreenVictory>());
        }

        [Fact]
        public void TradeIsPlayedToVictory()
        {
            StartMission(2);
            EnterTractor();
            // Seeds are bought into the car's slot, then bags are moved between the car and two
            // barn storages. After this the hire-employee task is current.
            Game.Run("move Tractor(Clone) 30 0 0", "frames 5", "drag BuySeedsWheat ShopCarSlot0", "click YesButton", "click CloseShopButton",
                "move Tractor(Clone) -30 0 0", "frames 5", "drag CarSlot0Item BarnSlot5", "drag BarnSlot0Item CarSlot0", "drag BarnSlot0Item CarSlot1",
                "click NextBarnStorageButton", "drag CarSlot0Item BarnSlot0", "click CloseWindowButton");
            Assert.IsType<TaskHireEmployee>(Current);
            // Hitches the implement, hires the worker to finish the field, re-enters the tractor
            // at 11 0 56, drives it to x 120 and sells.
            Game.Run("move Tractor(Clone) 10 0 -10", "frames 3", "click PickUpButton", "click activateAddon", "move Tractor(Clone) 8 0 53", "frames 10", "wait 2",
                "click EmployeeButton", "click YesButton", "wait 11", "move Player 11 0 56", "wait 1", "click EnterButton", "move Tractor(Clone) 120 0 0", "frames 5",
                "click SellButton");
            Assert.True(Game.Shown<ScreenVictory>());
        }

        [Fact]
        public void TasksProgressOnlyWhenCurrentAndAfterTheirRepeatCount()
        {
            StartMission(0);
            TaskEnterCar enter = Assert.IsType<TaskEnterCar>(Current);
            Vehicle tractor = Missions.currentMission.currentVehicle;
            // The tractor's leave event does not progress TaskEnterCar, so that task stays
            // current.
            VehicleEvents.LeaveCar(tractor);
            Assert.Same(enter, Current);

            // With a repeat count of 2, the first Progress keeps the task current and only the
            // second moves on to TaskLeaveCar.
            enter.repeatAmount = 2;
            enter.Progress();
            Assert.Same(enter, Current);
            enter.Progress();
            Assert.IsType<TaskLeaveCar>(Current);
        }

        [Fact]
        public void TaskKindsCompleteOnTheirEventsAndTheLastMissionCompletesTheTutorial()
        {
            StartMission(1);
            EnterTractor();
            Assert.IsType<TaskRefillGas>(Current);
            // Each task is completed by raising its event directly instead of playing it out.
            GasTank.OnGasTankRestore();
            Assert.IsType<TaskAttach>(Current);
            SomeOwner.attachItem(ItemType.Plugs0, Missions.currentMission.currentAddon);
            if (Current is TaskProcessField work) Field.StageComplite(work.stageToCompliteTask, work.field);
            Assert.True(Game.Shown<ScreenVictory>());
            // Winning the second mission raises levelUnloced to 2.
            Assert.Equal(2, Object.FindObjectOfType<DataController>().levelUnloced);

            Game.Run("click NextButton", "frames 10");
            while (Game.Shown<ScreenMissionText>()) Game.Run("click NextSlideButton");
            Assert.Equal("TRADE", Missions.currentMission.missionName);
            ProductShopItem seeds = new GameObject("Seeds").AddComponent<ProductShopItem>();
            seeds.productType = ProductType.SeedsWheat;
            seeds.Buy();
            Assert.IsType<TaskReplaceItem>(Current);
            seeds.Replace();
            TaskReplaceProduct replace = Assert.IsType<TaskReplaceProduct>(Current);
            replace.itemStorageToReplace.AddProduct(ProductType.Wheat, 1);
            // These two tasks are completed only if the mission reaches them as current.
            if (Current is TaskHireEmployee) EmployesController.onEndFieldProcess();
            if (Current is TaskSell) (Game.Controller<GUIController>().FindScreen<ScreenSellDialog>() as ScreenSellDialog).OnConfirmButtonExtra();
            Assert.True(Game.Shown<ScreenVictory>());
            Assert.Equal(3, Object.FindObjectOfType<DataController>().levelUnloced);
            // A victory in a mission before the last one leaves isTutorialComplete at 0.
            Assert.Equal(0, PlayerPrefs.GetInt("isTutorialComplete"));

            // Only the last mission's victory completes the tutorial.
            Object.FindObjectOfType<DataController>().currentMission = Missions.missions.Count - 1;
            // currentMission is set to the last index just before this victory.
            Missions.currentMission.Victory();
            Assert.Equal(1, PlayerPrefs.GetInt("isTutorialComplete"));
        }

        [Fact]
        public void ChaptersMissionSelectShowsLocksAndStartsTheChosenMission()
        {
            string data = Game.NewData();
            File.WriteAllText(System.IO.Path.Combine(data, "PlayerPrefs.txt"), "i\tUNLOCKED_LEVEL\t1\ni\tisHasStartedBefore\t1\n");
            Game.Start(data);
            Game.Run("click ChaptersButton", "click ChapterButton");
            // Ordered by missionToLoad, only the third button shows its lock with UNLOCKED_LEVEL
            // at 1.
            Assert.Equal(new[] { false, false, true }, Object.FindObjectsOfType<MissionButton>().OrderBy(b => b.missionToLoad).Select(b => b.lockImage.enabled));
            Game.Run("click MissionButton2", "frames 10");
            Assert.Equal("FUEL AND PLOUGH", Missions.currentMission.missionName);
        }

        [Fact]
        public void WikiMissionButtonLoadsItsMission()
        {
            Game.Start();
            Game.Run("click NoButton", "click WikiButton", "click TutorButton1");
            // TutorButton1 lists two mission buttons, and the first clone found loads FIRST DRIVE
            // in the Farm scene.
            Assert.Equal(2, Object.FindObjectsOfType<WikiMissionButton>().Length);
            Game.Run("click WikiMissionButton(Clone)", "frames 10");
            Assert.Equal("Farm", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal("FIRST DRIVE", Missions.currentMission.missionName);
            // The tutorial's part 0 hands out the same mission object that MissionController holds
            // first.
            Assert.Same(Missions.missions[0], Game.Controller<TutorialController>().GetPartBuyId(0).GetAllMissions()[0]);
        }

        [Fact]
        public void GroundSmoothedBeforeItsTaskCountsWhenTheTaskStarts()
        {
            StartMission(7);
            // The first smoothing task's first ground piece is activated, and three of its mesh
            // vertices are lowered before the task becomes current. Entering the car then wins the
            // mission, so ground already done counts when the task starts.
            GroundSmooth piece = Missions.currentMission.tasks.OfType<TaskSmooth>().First().groundToSmooth[0];
            piece.gameObject.SetActive(true);
            Mesh mesh = piece.GetComponent<MeshFilter>().sharedMesh;
            Vector3[] vertices = mesh.vertices;
            vertices[45].y = vertices[60].y = vertices[85].y = -0.5f;
            mesh.vertices = vertices;
            Game.Run("wait 1", "click EnterButton", "wait 1");
            Assert.True(Game.Shown<ScreenVictory>());
        }

        [Fact]
        public void RoutesLeaveTheStoredPathsInTheirDirection()
        {
            StartMission(0);
            NavigationController nav = Game.Controller<NavigationController>();
            KeyWayPoint yard = nav.paths.paths[0].startKeyPoint, field = nav.paths.paths[0].finishKeyPoint;
            // From field to yard the route runs the stored waypoints in reverse. The stored list
            // keeps its own order, and from yard to field the route runs it forwards.
            Assert.Equal("KeyPointField,WayPoint2,WayPoint1,KeyPointYard", string.Join(",", nav.GetLongPathFromAToB(field, yard).Select(w => w.name)));
            Assert.Equal("WayPoint1,WayPoint2", string.Join(",", nav.paths.paths[0].waypoints.Select(w => w.name)));
            Assert.Equal("KeyPointYard,WayPoint1,WayPoint2,KeyPointField", string.Join(",", nav.GetLongPathFromAToB(yard, field).Select(w => w.name)));
        }

        [Fact]
        public void AWrapTaskThatIsNotCurrentLeavesTheMissionAlone()
        {
            string data = Game.NewData();
            File.WriteAllText(System.IO.Path.Combine(data, "PlayerPrefs.txt"), "i\tisHasStartedBefore\t1\ni\tUNLOCKED_LEVEL\t13\n");
            Game.Start(data);
            Game.Run("click Level1");
            while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Farm") Game.Run("frames 1");
            DataController.Instance.currentMission = Example.Scenes.constructionFirstMission + 9;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Farm");
            Game.Run("frames 30");
            // An extra TaskOnWrap with the BladeDown condition is put under the mission but is not
            // current. Raising the blade for 1.5 seconds still completes the current task and
            // wins.
            GameObject other = new GameObject("TaskOnWrapBladeUp");
            other.transform.SetParent(Missions.currentMission.transform, false);
            TaskOnWrap up = other.AddComponent<TaskOnWrap>();
            up.condition = "BladeDown";
            Game.Run("click EnterButton", "click WorkModeButton", "frames 5");
            Assert.IsType<TaskOnWrap>(Current);
            Assert.False(Game.Shown<ScreenVictory>());
            Game.Run("axis BladeVertical 1", "wait 1.5", "axis BladeVertical 0");
            Assert.True(Game.Shown<ScreenVictory>());
        }
    }
}
