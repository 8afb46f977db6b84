using System;
using System.IO;
using System.Linq;
using Farming;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        static void FreePlay()
        {
            string data = Game.FreePlayData();
            Game.Start(data);
            Game.Run("click NewGameButton");
            Assert.StartsWith("Remember!", UnityEngine.Object.FindObjectOfType<Loader>() ? GameObject.Find("tipText").GetComponent<Text>().text : "");
            Game.Run("frames 10");
        }


        [Fact]
        public void PeriodicTipLeadsToTheMapAndTipZoneShowsOnce()
        {
            FreePlay();
            Game.Run("wait 290");
            Assert.False(GameObject.Find("PeriodicTipPanel").transform.GetChild(0).gameObject.activeSelf);
            Game.Run("wait 15");
            Assert.Equal("Buy seeds at the seed shop", Game.Text("PeriodicTipText"));
            Game.Run("click TipDetailButton");
            Assert.True(Game.Shown<ScreenMap>());
            Assert.True(GameObject.Find("MapCamera").activeSelf);
            Assert.True(GameObject.Find("SeedShopMark").GetComponent<ScaleObject>().isScaling);
            Game.Run("wait 4");
            Assert.False(GameObject.Find("SeedShopMark").GetComponent<ScaleObject>().isScaling);
            Game.Run("click MapCloseButton");

            Vector3 tractor = UnityEngine.Object.FindObjectsOfType<Vehicle>().First(v => v.carType == CarType.John_Deere).transform.position;
            Game.Run($"move Player {tractor.x} 0 {tractor.z + 4}", "frames 3");
            Assert.True(Game.Shown<ScreenPoppupTip>());
            Assert.StartsWith("A tractor", Game.Text("TipText"));
            Game.Run("click TipOkButton", "move Player 0 0 -40", "frames 3", $"move Player {tractor.x} 0 {tractor.z + 4}", "frames 3");
            Assert.False(Game.Shown<ScreenPoppupTip>());
        }

        [Fact]
        public void PauseMapMessagesAndDialogs()
        {
            FreePlay();
            Game.Run("click PauseButton");
            Assert.True(Game.Shown<ScreenPause>());
            Assert.Equal(0f, Time.timeScale);
            Game.Run("click PlayButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Game.Shown<ScreenPlayerControl>());

            Game.Run("click MapButton");
            Assert.True(Game.Shown<ScreenMap>() && GameObject.Find("MapCamera").activeSelf);
            Game.Run("click MapCloseButton");
            Assert.True(Game.Shown<ScreenPlayerControl>());
            Assert.Null(GameObject.Find("MapCamera"));

            GUIController gui = Game.Controller<GUIController>();
            ((ScreenMessages)gui.FindScreen<ScreenMessages>()).Show_MSG("Storage full");
            Assert.True(Game.Shown<ScreenMessages>());
            Game.Run("wait 7");
            Assert.False(Game.Shown<ScreenMessages>());

            string said = "";
            ((ScreenNewDialog)gui.FindScreen<ScreenNewDialog>()).SetDialog("T", "M", () => said += "yes", () => said += "no");
            gui.showScreen<ScreenNewDialog>();
            Game.Run("click NoButton");
            ScreenRestoreDialog restore = (ScreenRestoreDialog)gui.FindScreen<ScreenRestoreDialog>();
            gui.showScreen<ScreenRestoreDialog>();
            restore.SetData("", "Restart?", () => said += " restore", null);
            Assert.False(restore.refuseButton.gameObject.activeSelf);
            Game.Run("click RestoreYesButton");
            Assert.Equal("no restore", said);
        }

        [Fact]
        public void TrafficAnimalsAndSoundsRunWithoutErrors()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                FreePlay();
                AudioManager audio = Game.Controller<AudioManager>();
                Assert.Equal("ingame_music", audio.backgroundAudioSource.clip.name);
                Assert.True(audio.backgroundAudioSource.isPlaying);
                AnimalSpawner corral = UnityEngine.Object.FindObjectOfType<AnimalSpawner>();
                Vector3[] start = corral.listAnimals.Select(a => a.transform.position).ToArray();
                Game.Run("wait 30");
                TraffickCar[] cars = UnityEngine.Object.FindObjectsOfType<TraffickCar>();
                Vector3[] at = cars.Select(c => c.transform.position).ToArray();
                Game.Run("wait 5", "move Player 0 0 -200", "wait 2");
                Assert.NotEmpty(cars);
                Assert.Contains(cars, c => c.transform.position != at[Array.IndexOf(cars, c)]);
                Assert.Empty(UnityEngine.Object.FindObjectsOfType<TraffickCar>());
                Assert.Equal(3, corral.listAnimals.Count);
                Assert.Contains(corral.listAnimals, a => a.transform.position != start[corral.listAnimals.IndexOf(a)]);
            }
            finally { Console.SetOut(console); }
            Assert.DoesNotContain("Exception", output.ToString());
        }
    }
}
