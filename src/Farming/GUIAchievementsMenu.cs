/*
 * Builds the achievements list each time the menu is enabled. It destroys the rows made last time,
 * then instantiates one entry prefab per achievement, filled with its texts, progress, gold reward
 * and a type-matched image. Rows are ordered with claimable rewards first, then completed ones,
 * then the rest. Init must run before the first OnEnable because it creates the row list and
 * fetches the shared achievement data. Each entry calls SetupAchievementsContainer after a claim,
 * which rebuilds the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Farming.Achievement;

namespace Farming
{
    public class GUIAchievementsMenu : MonoBehaviour
    {
        public Transform achievementsContainer;
        public GameObject achievementEntryPrefab;
        [Header("Images for achievements")]
        [OneLine.OneLine]
        public List<ImageType> listOfImages;
        /// <summary>
        /// Rows from the last fill, kept so the next fill can destroy them; null until Init runs.
        /// </summary>
        private List<GameObject> instanceatedObjects;

        private AchievementsData achievementsData;

        public void Init()
        {
            instanceatedObjects = new List<GameObject>();
            achievementsData = MainController.instance.GetController<GameController>().achievementsData;
        }

        public void OnEnable()
        {
            SetupAchievementsContainer();
        }

        public void OnDisable()
        {

        }

        public void SetupAchievementsContainer()
        {
            FillAchievementsContainer();
        }

        private void FillAchievementsContainer()
        {
            // Destroy is deferred to the end of the frame, so old and new rows briefly coexist
            // under the container.
            for (int i = 0; i < instanceatedObjects.Count; i++)
            {
                Destroy(instanceatedObjects[i]);
            }
            instanceatedObjects.Clear();

            Achievement[] achievements = achievementsData.achievements;
            // Sorting bools descending puts true first: reward waiting, then completed and
            // claimed, then in progress. LINQ ordering is stable, so ties keep asset order.
            var sortedAchievements = achievements.OrderByDescending(g => g.info.GiveRewardToPlayer).ThenByDescending(c => c.info.Completed);
            foreach (Achievement achievement in sortedAchievements)
            {
                GameObject go = Instantiate(achievementEntryPrefab, achievementsContainer, false);
                GUIAchievementEntry achievementEntry = go.GetComponent<GUIAchievementEntry>();
                achievementEntry.AchievementText = achievement.localizationKeyName;
                // Each single space becomes three, e.g. "Plow field" shows as "Plow   field".
                achievementEntry.AchievementText = achievementEntry.AchievementText.Replace(" ", "   ");
                achievementEntry.Title.text = achievement.titleName;
                achievementEntry.Title.text = achievementEntry.Title.text.Replace(" ", "   ");
                // E.g. value 3 with 10 required shows "3/10", and the slider gets the same range,
                // so it is drawn 30% full.
                achievementEntry.AchievementCountText = achievement.info.Value + "/" + achievement.RequireActionCount;
                achievementEntry.Slider.maxValue = achievement.RequireActionCount;
                achievementEntry.Slider.value = achievement.info.Value;
                achievementEntry.SetAchievementState(achievement, this);
                achievementEntry.GoldText = achievement.rewardMoney.ToString();
                for (int i = 0; i < listOfImages.Count; i++)
                {
                    if (listOfImages[i].type == achievement.achievementType)
                    {
                        achievementEntry.AchievementImage = listOfImages[i].imageOfAchievement;
                    }
                }
                instanceatedObjects.Add(go);
            }
        }
        /// <summary>
        /// Same teardown as the start of FillAchievementsContainer, without refilling.
        /// </summary>
        private void ClearAchievementsContainers()
        {
            for (int i = 0; i < instanceatedObjects.Count; i++)
            {
                Destroy(instanceatedObjects[i]);
            }
            instanceatedObjects.Clear();
        }
    }

    /// <summary>
    /// One inspector row pairing an achievement type with the sprite shown for it.
    /// </summary>
    [Serializable]
    public class ImageType
    {
        public Sprite imageOfAchievement;
        public TypeOfAchievement type;
    }
}
