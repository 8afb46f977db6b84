/*
 * Defines one achievement asset with its texts, sprite, gold reward, required action count and a
 * saved progress record in info. Listeners on Completed are told when the achievement finishes.
 * Listen and Unlisten are empty virtual hooks that subclasses can override to track their own game
 * events. GetAchievement is the claim step: it clears the pending-reward flag, adds the gold and
 * calls GMHZ_Show.
 */
using UnityEngine;
using System;

namespace Farming
{
    public class Achievement : ScriptableObject
    {
        #region Fields
        public string localizationKeyName;
        public TypeOfAchievement achievementType;
        public string titleName;
        public Sprite sprite;
        [SerializeField]
        public int rewardMoney;
        public AchievementSaveData info;
        [SerializeField]
        [Tooltip("Сколько раз нужно выполнить действие")]
        protected int requireActionCount;
        #endregion

        #region Events

        /// <summary>
        /// AchievementController subscribes here to open the reward dialog.
        /// </summary>
        public event Action<Achievement> Completed;

        #endregion

        #region Properties

        public int RequireActionCount {
            get {
                return requireActionCount;
            }
        }
        #endregion

        /// <summary>
        /// Lets subclasses raise Completed for any achievement; with no subscribers nothing
        /// happens.
        /// </summary>
        protected void AchievementCompleted(Achievement achievement) {
            if (Completed != null) {
                Completed(achievement);
            }
        }

        /// <summary>
        /// Only raises Completed with this achievement; no gold is added here, that happens in
        /// GetAchievement once the dialog is confirmed.
        /// </summary>
        public virtual void ApplyRewardForAchievement() {
            if (Completed != null) {
                Completed(this);
            }
        }

        public virtual void Listen() {

        }

        public virtual void Unlisten() {

        }

        #region Suport Scripts

        [Serializable]
        public class AchievementSaveData
        {
            #region Fields
            [SerializeField]
            bool completed;
            [SerializeField]
            int value;
            [SerializeField]
            bool giveRewardToPlayer;
            #endregion

            #region Constructors
            public AchievementSaveData() {
            }

            public AchievementSaveData(bool completed, int value, bool giveRewardToPlayer) {
                this.completed = completed;
                this.value = value;
                this.giveRewardToPlayer = giveRewardToPlayer;
            }
            #endregion

            #region Properties
            public bool Completed {
                get {
                    return completed;
                }
                set {
                        completed = value;
                }
            }

            public int Value {
                get {
                    return value;
                }
                set {
                    this.value = value;
                }
            }

            public bool GiveRewardToPlayer {
                get {
                    return giveRewardToPlayer;
                }
                set {
                    giveRewardToPlayer = value;
                }
            }
            #endregion
        }
        #endregion

        #region Actions

        /// <summary>
        /// The flag is cleared before paying, so a menu rebuild right after shows the row as
        /// claimed. No flag is checked first, so every call adds rewardMoney again.
        /// </summary>
        public void GetAchievement() {
            info.GiveRewardToPlayer = false;
            MainController.instance.GetController<GoldController>().AddGold(rewardMoney);
            GMHZ_Show.Instance.ShowNow();
        }
        #endregion
    }
}
