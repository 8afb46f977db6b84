/*
 * Drives the farming game end to end with xUnit facts. Each fact boots a world with Game.Start and
 * then sends text commands through Game.Run: clicks on named objects, waits, frame steps, player
 * moves and axis input. It then checks state that it finds by name or by type. The early facts
 * reach play through FreePlay, while the last four add single components to bare GameObjects. The
 * facts rely on Game.Start giving each one a fresh scene, because they look objects up globally
 * with Find and FindObjectOfType.
 */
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
        /// <summary>
        /// Starts from free-play data and presses the new-game button. If no Loader is found, the
        /// empty fallback makes StartsWith fail instead of Find throwing on a missing tip object.
        /// Ten more frames then let the new scene settle before the caller acts.
        /// </summary>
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
            // The periodic tip is still hidden at 290 and shown by 305, which places its first
            // appearance inside that 15-unit window.
            Game.Run("wait 290");
            Assert.False(GameObject.Find("PeriodicTipPanel").transform.GetChild(0).gameObject.activeSelf);
            Game.Run("wait 15");
            Assert.Equal("Buy seeds at the seed shop", Game.Text("PeriodicTipText"));
            Game.Run("click TipDetailButton");
            Assert.True(Game.Shown<ScreenMap>());
            Assert.True(GameObject.Find("MapCamera").activeSelf);
            // The shop mark starts scaling when the map opens from the tip and has stopped within
            // the next 4 units of waiting.
            Assert.True(GameObject.Find("SeedShopMark").GetComponent<ScaleObject>().isScaling);
            Game.Run("wait 4");
            Assert.False(GameObject.Find("SeedShopMark").GetComponent<ScaleObject>().isScaling);
            Game.Run("click MapCloseButton");

            // The tractor is picked by car type. Standing 4 units past its z position puts the
            // player inside its tip zone.
            Vector3 tractor = UnityEngine.Object.FindObjectsOfType<Vehicle>().First(v => v.carType == CarType.John_Deere).transform.position;
            Game.Run($"move Player {tractor.x} 0 {tractor.z + 4}", "frames 3");
            Assert.True(Game.Shown<ScreenPoppupTip>());
            Assert.StartsWith("A tractor", Game.Text("TipText"));
            // The player dismisses the tip, walks 40 units away and returns to the same spot, and
            // the tip must not reopen, so the zone fires only once.
            Game.Run("click TipOkButton", "move Player 0 0 -40", "frames 3", $"move Player {tractor.x} 0 {tractor.z + 4}", "frames 3");
            Assert.False(Game.Shown<ScreenPoppupTip>());
        }

        [Fact]
        public void PauseMapMessagesAndDialogs()
        {
            FreePlay();
            Game.Run("click PauseButton");
            Assert.True(Game.Shown<ScreenPause>());
            // Pausing freezes game time at timeScale 0, and PlayButton must restore it to exactly
            // 1.
            Assert.Equal(0f, Time.timeScale);
            Game.Run("click PlayButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Game.Shown<ScreenPlayerControl>());

            Game.Run("click MapButton");
            Assert.True(Game.Shown<ScreenMap>() && GameObject.Find("MapCamera").activeSelf);
            Game.Run("click MapCloseButton");
            Assert.True(Game.Shown<ScreenPlayerControl>());
            // GameObject.Find skips inactive objects, so a null result shows that closing the map
            // deactivates its camera.
            Assert.Null(GameObject.Find("MapCamera"));

            GUIController gui = Game.Controller<GUIController>();
            ((ScreenMessages)gui.FindScreen<ScreenMessages>()).Show_MSG("Storage full");
            Assert.True(Game.Shown<ScreenMessages>());
            // A shown message must hide by itself within 7 units of waiting.
            Game.Run("wait 7");
            Assert.False(Game.Shown<ScreenMessages>());

            // The callbacks append to said in the order they run, so the final "no restore" proves
            // that NoButton ran only the second dialog callback and the restore yes ran its own.
            string said = "";
            ((ScreenNewDialog)gui.FindScreen<ScreenNewDialog>()).SetDialog("T", "M", () => said += "yes", () => said += "no");
            gui.showScreen<ScreenNewDialog>();
            Game.Run("click NoButton");
            ScreenRestoreDialog restore = (ScreenRestoreDialog)gui.FindScreen<ScreenRestoreDialog>();
            gui.showScreen<ScreenRestoreDialog>();
            // Passing null as the refuse callback must hide the refuse button, which is checked
            // after SetData is called on the already shown screen.
            restore.SetData("", "Restart?", () => said += " restore", null);
            Assert.False(restore.refuseButton.gameObject.activeSelf);
            Game.Run("click RestoreYesButton");
            Assert.Equal("no restore", said);
        }

        [Fact]
        public void TrafficAnimalsAndSoundsRunWithoutErrors()
        {
            // Console output is captured for the whole run and restored in finally. The captured
            // text is checked for "Exception" only after restoring.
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
                // The 30-unit wait gives traffic time to spawn. Positions are recorded and then
                // compared after 5 more units, so at least one car must have moved.
                Game.Run("wait 30");
                TraffickCar[] cars = UnityEngine.Object.FindObjectsOfType<TraffickCar>();
                Vector3[] at = cars.Select(c => c.transform.position).ToArray();
                // Moving the player 200 units back must remove every traffic car, which the Empty
                // check confirms.
                Game.Run("wait 5", "move Player 0 0 -200", "wait 2");
                Assert.NotEmpty(cars);
                Assert.Contains(cars, c => c.transform.position != at[Array.IndexOf(cars, c)]);
                Assert.Empty(UnityEngine.Object.FindObjectsOfType<TraffickCar>());
                // The corral holds exactly 3 animals, and at least one must have left its starting
                // spot during the waits.
                Assert.Equal(3, corral.listAnimals.Count);
                Assert.Contains(corral.listAnimals, a => a.transform.position != start[corral.listAnimals.IndexOf(a)]);
                // ClearSpawn must empty the list within 3 frames.
                corral.ClearSpawn();
                Game.Run("frames 3");
                Assert.Empty(corral.listAnimals);
            }
            finally { Console.SetOut(console); }
            Assert.DoesNotContain("Exception", output.ToString());
        }

        [Fact]
        public void OrbitCameraEasesBackToItsStartViewWhenLeftIdle()
        {
            FreePlay();
            Game.Run("move Player 0 0 15", "frames 40", "click EnterButton", "frames 2", "click CameraButton", "wait 2");
            Transform camera = GameObject.Find("ThirdPersonCamera").transform;
            Transform start = GameObject.Find("CamStartPosition").transform;
            // Holding the mouse while HorizontalTouch is 1 for 10 frames turns the camera more
            // than 30 degrees from its start view. After 12 idle units it must be back within 5
            // degrees.
            Input.SetMouse(Vector3.zero, true);
            Game.Run("axis HorizontalTouch 1", "frames 10", "axis HorizontalTouch 0");
            Input.SetMouse(Vector3.zero, false);
            Assert.True(Vector3.Angle(camera.forward, start.forward) > 30f);
            Game.Run("wait 12");
            Assert.True(Vector3.Angle(camera.forward, start.forward) < 5f);
        }

        [Fact]
        public void BuildingSetBackToStageZeroRevertsTheHigherStages()
        {
            Game.Start();
            BuildingScript building = new GameObject("Building").AddComponent<BuildingScript>();
            GameObject walls = new GameObject("Walls"), roof = new GameObject("Roof"), scaffold = new GameObject("Scaffold");
            // Stage one activates the walls. Stage two activates the roof and deactivates the
            // scaffold.
            building.stages = new[]
            {
                new BuildingScript.Stage { objectsToActivate = new[] { walls }, objectsToDeactivate = new GameObject[0] },
                new BuildingScript.Stage { objectsToActivate = new[] { roof }, objectsToDeactivate = new[] { scaffold } },
            };
            building.FullStage();
            Assert.False(scaffold.activeSelf);
            // Going back from the full stage must undo stage two: the roof goes off, the scaffold
            // comes back on, and stage zero's walls stay active.
            building.PreviousStage();
            Assert.True(walls.activeSelf && scaffold.activeSelf);
            Assert.False(roof.activeSelf);
        }

        [Fact]
        public void CheckpointSortPutsEachNumberedChildAtItsPlace()
        {
            Game.Start();
            SortChildesInParent path = new GameObject("Path").AddComponent<SortChildesInParent>();
            // The children are added out of order as [2], [3], [1]. After sorting, child i must be
            // named [i+1] and carry a WayPoint with id i+1.
            foreach (string name in new[] { "[2]", "[3]", "[1]" }) new GameObject(name).transform.SetParent(path.transform);
            path.SortAndAddCheckPointsInChildren();
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal($"[{i + 1}]", path.transform.GetChild(i).name);
                Assert.Equal(i + 1, path.transform.GetChild(i).GetComponent<WayPoint>().id);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task LayerChangerUsesTheLowestLayerOfItsMask()
        {
            Game.Start();
            LayerChanger changer = new GameObject("Props").AddComponent<LayerChanger>();
            GameObject prop = new GameObject("Prop");
            prop.transform.SetParent(changer.transform);
            // The mask (1 << 8) | (1 << 9) is 768, and its lowest set bit is 8, which is the layer
            // expected on the child.
            changer.targetLayer = (1 << 8) | (1 << 9);
            System.Reflection.MethodInfo change = typeof(LayerChanger).GetMethod("ChangeInAllChild", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // The private ChangeInAllChild is called by reflection on a worker task. WaitAsync
            // fails the fact after five seconds if the call never returns, instead of blocking the
            // run.
            await System.Threading.Tasks.Task.Run(() => change.Invoke(changer, null)).WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal(8, prop.layer);
            // With an empty mask the child must keep layer 8.
            changer.targetLayer = 0;
            await System.Threading.Tasks.Task.Run(() => change.Invoke(changer, null)).WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal(8, prop.layer);
        }

        [Fact]
        public void EnumBuilderReadsBackTheRequestedValue()
        {
            Game.Start();
            EnumBulder builder = new GameObject("Enums").AddComponent<EnumBulder>();
            // Each lookup string joins the enum type name and value name with an underscore, and
            // it is read back against the combined enum from getCombinedEnum.
            Assert.Equal(Enum1.Val3, builder.GetEnumValueFromString<Enum1>("Enum1_Val3", builder.getCombinedEnum()));
            Assert.Equal(Enum2.Val_Boba, builder.GetEnumValueFromString<Enum2>("Enum2_Val_Boba", builder.getCombinedEnum()));
        }
    }
}
