// J23: each construction task kind completes its mission through its zone and the machine's
// controls, as a player operates them in work mode.
using System.IO;
using System.Linq;
using Example;
using Farming;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Most tests start a construction mission through StartMission and drive it with Game.Run
    /// command strings. Each test then checks the victory screen or a component found in the scene.
    /// </summary>
    public class ConstructionTests
    {
        // Starts construction mission `kind` (0 = Drill ... 10 = LookAt) in mission mode.
        static void StartMission(int kind, System.Action beforeSpawn = null)
        {
            string data = Game.NewData();
            // The prefs file goes into the fresh folder before Game.Start, so it is already there
            // when the game starts. Each line holds a tag, a key and a value split by tabs; it
            // sets isHasStartedBefore to 1 and UNLOCKED_LEVEL to 13.
            File.WriteAllText(System.IO.Path.Combine(data, "PlayerPrefs.txt"), "i\tisHasStartedBefore\t1\ni\tUNLOCKED_LEVEL\t13\n");
            Game.Start(data);
            Game.Run("click Level1");
            while (SceneManager.GetActiveScene().name != "Farm") Game.Run("frames 1");
            // The mission is an offset from the first construction mission; for example, kind 3
            // gives constructionFirstMission + 3. Farm is then loaded again so that it starts with
            // this mission.
            DataController.Instance.currentMission = Scenes.constructionFirstMission + kind;
            SceneManager.LoadScene("Farm");
            // Runs after LoadScene is called but before any of the 30 frames. A change it makes to
            // a prefab is therefore in place when the scene spawns from that prefab, as
            // ExcavatorArmLimitsAreSetAroundTheArmsStartAngle needs.
            beforeSpawn?.Invoke();
            Game.Run("frames 30");
        }

        /// <summary>
        /// Enters the vehicle and switches to work mode. Kinds 1 and 10 never use this prefix, and
        /// kind 8 clicks WorkModeButton itself, only after moving the truck.
        /// </summary>
        const string Work = "click EnterButton;click WorkModeButton;";

        // The dirt the excavator's scoop holds: shown while the scoop is loaded.
        static GameObject ScoopLoad() =>
            Object.FindObjectOfType<ScoopController>().transform.Find("Tower/HoleArm/SmallArm/Scoop/Ground").gameObject;

        /// <summary>
        /// One case for each kind from 0 to 10. Each string is split on ';' into single commands,
        /// and the mission must be won by the last one. Kind 2 runs the dig, lift and swing cycle
        /// twice before victory is expected.
        /// </summary>
        [Theory]
        [InlineData(0, Work + "scroll DrillScrollbar 0;wait 2")]
        [InlineData(1, "click EnterButton;move Tanker(Clone) 200 0 -228;wait 4")]
        [InlineData(2, Work + "scroll HoleArmScrollbar 0;wait 2.5;scroll HoleArmScrollbar 1;wait 2;scroll HoleArmScrollbar 0.5;axis ExcavatorHorizontal 1;wait 2;"
            + "axis ExcavatorHorizontal -1;wait 2;axis ExcavatorHorizontal 0;scroll HoleArmScrollbar 0;wait 2.5;scroll HoleArmScrollbar 1;wait 2;"
            + "scroll HoleArmScrollbar 0.5;axis ExcavatorHorizontal 1;wait 2;axis ExcavatorHorizontal 0")]
        [InlineData(3, Work + "click HoseButton;click ConcreteButton;wait 0.5;axis ConcretePumpHorizontal 1;wait 2;axis ConcretePumpHorizontal 0")]
        [InlineData(4, Work + "scroll SmallArmScrollbar 0;wait 2;scroll SmallArmScrollbar 0.5;scroll HoleArmScrollbar 0;wait 2.5")]
        [InlineData(5, Work + "axis BladeVertical 1;wait 1.5;axis BladeVertical 0;move Rock1 200 0.5 15;frames 3;move Rock2 200 0.5 15;frames 3")]
        [InlineData(6, Work + "scroll BoomScrollbar 0;wait 1;scroll BoomScrollbar 1;wait 1.5;scroll BoomScrollbar 0.5;axis CraneHorizontal 1;wait 4;axis CraneHorizontal 0")]
        [InlineData(7, Work + "axis WelderArm -1;wait 1;axis WelderArm 0;wait 3")]
        [InlineData(8, "click EnterButton;move DumpTruck(Clone) 200 0 195;click WorkModeButton;axis TruckBed -1;wait 2.5;axis TruckBed 0;wait 3")]
        [InlineData(9, Work + "axis BladeVertical 1;wait 1.5;axis BladeVertical 0")]
        [InlineData(10, "wait 4")]
        public void MachineWorkCompletesTheMission(int kind, string commands)
        {
            StartMission(kind);
            // Checked before any command, so a victory screen already shown at spawn fails the
            // case.
            Assert.False(Game.Shown<ScreenVictory>());
            Game.Run(commands.Split(';'));
            Assert.True(Game.Shown<ScreenVictory>());
        }

        [Fact]
        public void PumpHoseAndConcreteButtonsPourIntoTheZoneBelow()
        {
            StartMission(3);
            Game.Run((Work + "click HoseButton;click ConcreteButton;wait 0.5").Split(';'));
            // The pour is judged only by the zone's TaskFillConcrete reaching a minAmount of 1,
            // half a second after the two buttons and before any swing of the pump.
            Assert.Equal(1, Object.FindObjectOfType<TaskFillConcrete>().minAmount);
        }

        [Fact]
        public void DiggingKeepsTheScoopLoadedUntilItIsOverTheTruck()
        {
            StartMission(2);
            // The arm is lowered and held for 2.5 seconds with no swing toward the truck.
            Game.Run((Work + "scroll HoleArmScrollbar 0;wait 2.5").Split(';'));
            GameObject load = ScoopLoad();
            // The scoop must show its load while the mission is still open.
            Assert.True(load.activeSelf);
            Assert.False(Game.Shown<ScreenVictory>());
        }

        [Fact]
        public void ExcavatorArmLimitsAreSetAroundTheArmsStartAngle()
        {
            // Turns the HoleArm of the excavator prefab to 20 degrees before the scene spawns from
            // it, so the spawned arm starts at that angle.
            StartMission(2, () => Scenes.vehicleData.vehiclesPrefabs.First(p => p.GetComponent<ExcavatorController>())
                .transform.Find("Tower/HoleArm").localEulerAngles = new Vector3(0f, 0f, 20f));
            Game.Run((Work + "scroll HoleArmScrollbar 1;wait 3").Split(';'));
            Transform holeArm = Object.FindObjectOfType<ExcavatorController>().transform.Find("Tower/HoleArm");
            // Raising the arm with the scrollbar at 1 for 3 seconds must end between 49 and 51
            // degrees, about 30 degrees above the 20-degree start.
            Assert.InRange(holeArm.localEulerAngles.z, 49f, 51f);
        }

        [Fact]
        public void ScoopCurledUpInTheDirtDoesNotDig()
        {
            StartMission(2);
            // The scoop is curled with the scrollbar at 1 for a second and then held at 0.5 before
            // the arm is lowered. Digging in that pose must leave the load hidden.
            Game.Run((Work + "scroll ScoopScrollbar 1;wait 1;scroll ScoopScrollbar 0.5;scroll HoleArmScrollbar 0;wait 2.5").Split(';'));
            GameObject load = ScoopLoad();
            Assert.False(load.activeSelf);
        }

        [Fact]
        public void ScoopEmptiesOverTheTruckOnlyWhenTippedUp()
        {
            StartMission(2);
            // Dig, lift, swing over the truck, and tip the scoop the other way with the scrollbar
            // at 0.
            Game.Run((Work + "scroll HoleArmScrollbar 0;wait 2.5;scroll HoleArmScrollbar 1;wait 2;scroll HoleArmScrollbar 0.5;"
                + "scroll ScoopScrollbar 0;wait 1;scroll ScoopScrollbar 0.5;axis ExcavatorHorizontal 1;wait 2;axis ExcavatorHorizontal 0").Split(';'));
            GameObject load = ScoopLoad();
            // Tipping down over the truck must keep the load.
            Assert.True(load.activeSelf);
            Game.Run("scroll ScoopScrollbar 1", "wait 1", "scroll ScoopScrollbar 0.5");
            // Only tipping up with the scrollbar at 1 must empty the scoop.
            Assert.False(load.activeSelf);
        }

        [Fact]
        public void TracksScrollBackwardWhileTheVehicleReverses()
        {
            // No data folder and no mission: the car and its parts are built by hand.
            Game.Start();
            GameObject car = Build.Object("TrackedCar");
            RCCCarControllerV2 rcc = car.AddComponent<RCCCarControllerV2>();
            // Both arrow fields point at one RCCUIController.
            rcc.leftArrowUI = rcc.rightArrowUI = car.AddComponent<RCCUIController>();
            TracksVisualizer tracks = car.AddComponent<TracksVisualizer>();
            Material left = new Material();
            Build.Set(tracks, "leftTrack", left);
            Build.Set(tracks, "rightTrack", new Material());
            // The Rigidbody stub has no dynamics, so this backward velocity stays as set through
            // all 10 frames.
            car.AddComponent<Rigidbody>().velocity = -5f * car.transform.forward;
            tracks.SetDriveRegime(true);
            Game.Run("frames 10");
            // Reversing must push the left track's texture offset above 0 on y.
            Assert.True(left.mainTextureOffset.y > 0f);
        }

        [Fact]
        public void RegimeButtonTurnsOnWhenTheBladeReachesItsAllowedAngle()
        {
            StartMission(9);
            // The regime button is built by hand and aimed at BladePivot on the first
            // VehicleController found, with an allowed angle of 22 degrees.
            Button button = Build.Object("RegimeButton", null, typeof(Image)).AddComponent<Button>();
            TruckChangeRegimeButton regime = button.gameObject.AddComponent<TruckChangeRegimeButton>();
            regime.TrackPart = Object.FindObjectOfType<VehicleController>().transform.Find("BladePivot");
            regime.allowedAngle = 22f;
            Game.Run((Work + "axis BladeVertical 1;wait 1.5;axis BladeVertical 0").Split(';'));
            // Lowering the blade for 1.5 seconds must make the button interactable.
            Assert.True(button.interactable);
        }

        [Fact]
        public void RestartReloadsTheMissionWithItsConditionsReset()
        {
            StartMission(9);
            Game.Run((Work + "axis BladeVertical 1;wait 1.5;axis BladeVertical 0;click RestartButton;frames 10").Split(';'));
            // conditions is reached through the type, so it is static and outlives the reload. The
            // restart must still leave BladeDown false and no victory screen.
            Assert.False(VehicleController.conditions["BladeDown"]);
            Assert.False(Game.Shown<ScreenVictory>());
        }
    }
}
