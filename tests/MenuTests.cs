/*
 * Checks the main menu's start-up behaviour through saved PlayerPrefs. It covers the newcomer
 * dialog on first start, the wiki it opens, and level and location locks driven by UNLOCKED_LEVEL.
 * It also covers what New Game and Continue keep, remove and start. Most tests write their prefs
 * to a fresh folder before Game.Start reads them.
 */
using Farming;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// persistentDataPath is pointed at the new folder before any key is set, so
        /// PlayerPrefs.Save writes the keys there for Game.Start to load.
        /// </summary>
        static string DataWith(params (string key, int value)[] prefs)
        {
            string data = Game.NewData();
            Application.persistentDataPath = data;
            foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
            PlayerPrefs.Save();
            return data;
        }

        [Fact]
        public void FirstStartAsksNewcomerOnce()
        {
            string data = Game.NewData();
            Game.Start(data);
            Assert.True(Game.Shown<ScreenNewDialog>());
            // The first start records itself; saving it makes the second start on the same folder
            // skip the dialog.
            Assert.Equal(1, PlayerPrefs.GetInt("isHasStartedBefore"));
            PlayerPrefs.Save();

            Game.Start(data);
            Assert.False(Game.Shown<ScreenNewDialog>());
        }

        [Fact]
        public void NewcomerYesOpensWikiAsTutorial()
        {
            Game.Start();
            Game.Run("click YesButton");
            Assert.True(Game.Shown<ScreenWiki>());
            Assert.Equal(TutorialWindowType.Tutorial, Game.Controller<TuturialInfoController>().windowType);
        }

        [Fact]
        public void LevelsAndLocationsAboveUnlockedLevelAreLocked()
        {
            // With UNLOCKED_LEVEL at 1, Level2 stays open and Level3 is locked and shows its lock
            // image; Location1 is open and Location2 is not.
            Game.Start(DataWith(("UNLOCKED_LEVEL", 1), ("isHasStartedBefore", 1)));
            Assert.True(Game.Button("Level2").interactable);
            Assert.False(Game.Button("Level3").interactable);
            Assert.True(Game.Button("Level3").transform.Find("Mask/Lock").GetComponent<UnityEngine.UI.Image>().enabled);
            Assert.True(Game.Button("Location1").interactable);
            Assert.False(Game.Button("Location2").interactable);
        }

        [Fact]
        public void NewGameKeepsTutorialKeysAndLoadsFarmThroughLoading()
        {
            // isTutorialComplete makes New Game start free play. The assertions show vehiclesCount
            // is deleted while tutorialCurrentLevel is kept, and the Loading scene with its tip
            // text comes first, Farm ten frames later.
            Game.Start(DataWith(("isTutorialComplete", 1), ("tutorialCurrentLevel", 2), ("isHasStartedBefore", 1), ("vehiclesCount", 5)));
            Game.Run("click NewGameButton");
            Assert.Equal("Loading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.StartsWith("Remember!", GameObject.Find("tipText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.False(PlayerPrefs.HasKey("vehiclesCount"));
            Assert.Equal(2, PlayerPrefs.GetInt("tutorialCurrentLevel"));
            Game.Run("frames 10");
            Assert.Equal("Farm", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(DataController.GameMode.FREEPLAY, DataController.Instance.mode);
        }

        [Fact]
        public void NewGameKeepsTheUnlockedLevel()
        {
            Game.Start(DataWith(("UNLOCKED_LEVEL", 1), ("tutorialCurrentLevel", 1), ("isHasStartedBefore", 1)));
            Game.Run("click NewGameButton");
            Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKED_LEVEL"));
        }

        [Fact]
        public void ContinueBeforeTutorialCompleteStartsCurrentMission()
        {
            // Without isTutorialComplete, Continue opens tutorial mode at the mission stored in
            // tutorialCurrentLevel.
            Game.Start(DataWith(("tutorialCurrentLevel", 2), ("isHasStartedBefore", 1)));
            Game.Run("click ContinueButton");
            Assert.Equal(DataController.GameMode.TUTORIAL, DataController.Instance.mode);
            Assert.Equal(2, DataController.Instance.currentMission);
        }
    }
}
