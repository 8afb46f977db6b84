// J23: each construction task kind completes its mission through its zone and the machine's
// controls, as a player operates them in work mode.
using System.IO;
using Example;
using Farming;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class ConstructionTests
    {
        // Starts construction mission `kind` (0 = Drill ... 10 = LookAt) in mission mode.
        static void StartMission(int kind)
        {
            string data = Game.NewData();
            File.WriteAllText(System.IO.Path.Combine(data, "PlayerPrefs.txt"), "i\tisHasStartedBefore\t1\ni\tUNLOCKED_LEVEL\t13\n");
            Game.Start(data);
            Game.Run("click Level1");
            while (SceneManager.GetActiveScene().name != "Farm") Game.Run("frames 1");
            DataController.Instance.currentMission = Scenes.constructionFirstMission + kind;
            SceneManager.LoadScene("Farm");
            Game.Run("frames 30");
        }

        const string Work = "click EnterButton;click WorkModeButton;";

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
            Assert.False(Game.Shown<ScreenVictory>());
            Game.Run(commands.Split(';'));
            Assert.True(Game.Shown<ScreenVictory>());
        }

        [Fact]
        public void PumpHoseAndConcreteButtonsPourIntoTheZoneBelow()
        {
            StartMission(3);
            Game.Run((Work + "click HoseButton;click ConcreteButton;wait 0.5").Split(';'));
            Assert.Equal(1, Object.FindObjectOfType<TaskFillConcrete>().minAmount);
        }

        [Fact]
        public void DiggingKeepsTheScoopLoadedUntilItIsOverTheTruck()
        {
            StartMission(2);
            Game.Run((Work + "scroll HoleArmScrollbar 0;wait 2.5").Split(';'));
            GameObject load = Object.FindObjectOfType<ScoopController>().transform.Find("Tower/HoleArm/SmallArm/Scoop/Ground").gameObject;
            Assert.True(load.activeSelf);
            Assert.False(Game.Shown<ScreenVictory>());
        }

        [Fact]
        public void RestartReloadsTheMissionWithItsConditionsReset()
        {
            StartMission(9);
            Game.Run((Work + "axis BladeVertical 1;wait 1.5;axis BladeVertical 0;click RestartButton;frames 10").Split(';'));
            Assert.False(VehicleController.conditions["BladeDown"]);
            Assert.False(Game.Shown<ScreenVictory>());
        }
    }
}
