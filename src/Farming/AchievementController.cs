/*
 * Connects achievements to the game when the scene starts. It hooks save and load of achievement
 * progress to VehicleDataController's OnSave and OnLoad, starts every achievement listening and
 * subscribes to each Completed event. A completed achievement opens the achievements dialog after
 * one second of real time, and its OK button claims the reward. OnDisable undoes the listening and
 * the Completed subscriptions. Progress is keyed in PlayerPrefs by array index, so reordering the
 * achievements array attaches saved progress to different achievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Farming;

namespace Farming
{
    public class AchievementController : MonoBehaviour
    {

        #region Fields
        private AchievementsData achievementsData;
        private VehicleDataController vehicleDataController;
        #endregion

        #region Unity Messages
        // Awake, so that Load is hooked before GameController's Start loads the saved game.
        private void Awake()
        {
            vehicleDataController = MainController.instance.GetController<VehicleDataController>();

            vehicleDataController.OnSave += Save;
            vehicleDataController.OnLoad += Load;

            achievementsData = MainController.instance.GetController<GameController>().achievementsData;
            // Listening starts before the Completed handlers below are attached.
            achievementsData.ListenAchievementChanges();
            for (int i = 0; i < achievementsData.achievements.Length; i++) {
                achievementsData.achievements[i].Completed += AchievementController_Completed; ;
            }
        }

        private void AchievementController_Completed(Achievement achievement)
        {
            ShowAchievement(achievement.sprite, achievement.localizationKeyName, achievement);
        }

        private void ShowAchievement(Sprite sprite, string name, Achievement achievement)
        {
            StartCoroutine(coroutineShowAchievement(sprite, name, achievement));
        }

        private IEnumerator coroutineShowAchievement(Sprite sprite, string name, Achievement achievement)
        {
            // Real time ignores Time.timeScale, so the delay still passes while the game is
            // paused.
            yield return new WaitForSecondsRealtime(1);
            // The as-cast yields null if FindScreen returns something other than an
            // AchievementsScreen.
            AchievementsScreen screen = MainController.instance.GetController<GUIController>().FindScreen<AchievementsScreen>() as AchievementsScreen;
            // The first callback runs GetAchievement, so gold is paid only when the player
            // confirms the dialog.
            screen.SetAchievementDialog(achievement.titleName, achievement.localizationKeyName, () => {
                achievement.GetAchievement();
            }, null, "OK", false, string.Empty, achievement.sprite, achievement.rewardMoney);
            // The dialog is filled before the screen is shown, so it opens with this achievement's
            // contents.
            MainController.instance.GetController<GUIController>().showScreen<AchievementsScreen>();
        }

        private void OnDisable()
        {
            // achievementsData is still null if the object is disabled before Start ran; the guard
            // skips unsubscribing then.
            if (achievementsData != null)
            {
                achievementsData.UnlistenAchievementChanges();
                for (int i = 0; i < achievementsData.achievements.Length; i++)
                {
                    achievementsData.achievements[i].Completed -= AchievementController_Completed; ;
                }
            }
        }

        #endregion

        #region Actions
        /// <summary>
        /// Writes three ints per achievement, booleans as 1 or 0; e.g. index 2 uses
        /// "achievementsData.achievements2Completed", "...2Value" and "...2GiveRewardToPlayer".
        /// </summary>
        private void Save()
        {
            for (int i = 0; i < achievementsData.achievements.Length; i++)
            {
                PlayerPrefs.SetInt("achievementsData.achievements" + i + "Completed", achievementsData.achievements[i].info.Completed ? 1 : 0);
                PlayerPrefs.SetInt("achievementsData.achievements" + i + "Value", achievementsData.achievements[i].info.Value);
                PlayerPrefs.SetInt("achievementsData.achievements" + i + "GiveRewardToPlayer", achievementsData.achievements[i].info.GiveRewardToPlayer ? 1 : 0);
            }
        }

        /// <summary>
        /// GetInt returns 0 for a missing key, so an achievement without saved data loads as not
        /// completed, zero progress and no pending reward.
        /// </summary>
        private void Load()
        {
            for (int i = 0; i < achievementsData.achievements.Length; i++)
            {
                // Only a stored 1 counts as true; any other value reads as false.
                achievementsData.achievements[i].info.Completed = PlayerPrefs.GetInt("achievementsData.achievements" + i + "Completed") == 1 ? true : false;
                achievementsData.achievements[i].info.Value = PlayerPrefs.GetInt("achievementsData.achievements" + i + "Value");
                achievementsData.achievements[i].info.GiveRewardToPlayer = PlayerPrefs.GetInt("achievementsData.achievements" + i + "GiveRewardToPlayer") == 1 ? true : false;
            }
        }
        #endregion

    }
}
