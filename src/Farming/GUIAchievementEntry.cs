/*
 * Drives one row of the achievements menu. The menu writes texts, progress and image through the
 * properties, then SetAchievementState picks the visible parts and wires the claim button. The
 * saved record gives three states. Completed with a reward waiting keeps the prefab layout and a
 * clickable button. Completed and claimed hides the button, progress bar, gold panel, lock and
 * counter. Any other state hides only the button. A click claims the reward and asks the menu to
 * rebuild, which destroys this row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class GUIAchievementEntry : MonoBehaviour
    {
        [SerializeField]
        Image achievementImage;
        [SerializeField]
        Text achievementText;
        [SerializeField]
        Text achievementCountText;
        [SerializeField]
        Text goldText;
        [SerializeField]
        Image goldImage;
        [SerializeField]
        Image goldPanel;
        [SerializeField]
        Image backImage;
        [SerializeField]
        Button achievementButton;
        [SerializeField]
        Slider slider;
        [SerializeField]
        Color colorTextCompletedAchievement;
        [SerializeField]
        Color colorOpenedAchievement;
        [SerializeField]
        Color colorCompletedAchievement;
        [SerializeField]
        Color colorClosedAchievement;
        [SerializeField]
        Image lockImage;

        [SerializeField]
        Text title;

        List<GameObject> instanceatedObjects = new List<GameObject>();

        #region Properties
        public string GoldText
        {
            get
            {
                return goldText.text;
            }
            set
            {
                goldText.text = value;
            }
        }
        public Text Title
        {
            get
            {
                return title;
            }
        }
        public Slider Slider
        {
            get
            {
                return slider;
            }
        }
        public string AchievementText
        {
            get
            {
                return achievementText.text;
            }

            set
            {
                achievementText.text = value;
            }
        }
        public string AchievementCountText
        {
            get
            {
                return achievementCountText.text;
            }

            set
            {
                achievementCountText.text = value;
            }
        }
        public Sprite AchievementImage
        {
            get
            {
                return achievementImage.sprite;
            }

            set
            {
                achievementImage.sprite = value;
            }
        }
        /// <summary>
        /// Returns the panel's GameObject so the whole panel and its children can be hidden,
        /// whereas goldPanel.enabled only toggles the Image.
        /// </summary>
        public GameObject GoldPanel
        {
            get
            {
                return goldPanel.gameObject;
            }


        }
        #endregion
        #region Actions
        public void SetAchievementState(Achievement achievement, GUIAchievementsMenu menu)
        {
            // Reward waiting: nothing is hidden, so the button, bar and gold panel stay as the
            // prefab has them.
            if (achievement.info.Completed && achievement.info.GiveRewardToPlayer)
            {
            }
            else if (achievement.info.Completed)
            {
                achievementButton.gameObject.SetActive(false);
                slider.gameObject.SetActive(false);
                GoldPanel.SetActive(false);
                lockImage.gameObject.SetActive(false);
                achievementCountText.gameObject.SetActive(false);
            }
            else
            {
                achievementButton.gameObject.SetActive(false);
            }
            // Enabling components does not reactivate GameObjects, so anything hidden with
            // SetActive above stays hidden.
            goldImage.enabled = true;
            goldText.enabled = true;
            goldPanel.enabled = true;
            // The button accepts clicks only while a reward is waiting; in the in-progress state
            // it is hidden anyway.
            achievementButton.interactable = achievement.info.GiveRewardToPlayer;
            // Clearing old listeners keeps exactly one claim handler, so reusing a row would not
            // pay twice per click.
            achievementButton.onClick.RemoveAllListeners();
            achievementButton.onClick.AddListener(() => {
                achievement.GetAchievement();
                // The rebuild destroys this row and recreates all rows, so the claimed achievement
                // moves below the ones still waiting.
                menu.SetupAchievementsContainer();
            });
        }
        #endregion

    }

}
