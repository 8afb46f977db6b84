/*
 * Holds the set of achievement assets and applies operations to all of them in array order:
 * starting and stopping listening, and resetting progress. ResetAchievements clears completion and
 * counters but leaves waiting rewards claimable. ClearInfo also clears the waiting-reward flag.
 */
using UnityEngine;

namespace Farming {
    [CreateAssetMenu(fileName = "Achievements", menuName = "Data/Achievements Data", order = 4)]
    public class AchievementsData : ScriptableObject
    {
        #region Fields
        /// <summary>
        /// Each index here is also the PlayerPrefs key index AchievementController uses.
        /// </summary>
        public Achievement[] achievements;
        #endregion

        #region Achievements Actions
        public void ListenAchievementChanges() {
            for (int i = 0; i < achievements.Length; i++) {
                achievements[i].Listen();
            }
        }

        public void UnlistenAchievementChanges()
        {
            for (int i = 0; i < achievements.Length; i++)
            {
                achievements[i].Unlisten();
            }
        }

        #endregion

        public void ResetAchievements()
        {
            for (int i = 0; i < achievements.Length; i++)
            {
                achievements[i].info.Completed = false;
                achievements[i].info.Value = 0;
            }
        }

        internal void ClearInfo()
        {
            for (int i = 0; i < achievements.Length; i++)
            {
                achievements[i].info.Completed = false;
                achievements[i].info.Value = 0;
                achievements[i].info.GiveRewardToPlayer = false;
            }
        }
    }
}
