/*
 * Tracks rank points, turns them into a rank through the goldForRanks thresholds, and shows
 * progress on a slider with a text label. Awake hooks Save and Load to the vehicle data
 * controller's events, and hooks GoldChanging to the gold controller so the points rise whenever
 * gold goes above them. Load reads the points and rank from PlayerPrefs, with default points taken
 * from the gold controller. Every UpdateSlider recomputes the rank through CheckRank, sets
 * currentTitle from nameOfRanks and raises onRankUpdate before it fills the slider. CheckRank
 * calls MIBEVO_Show.Instance.ShowNow when the rank climbs above previousRank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class RankController : Controller
    {
        public Slider slider;
        public Text rankText;
        public Text valueOfRank;
        public string currentTitle;
        /// <summary>
        /// Index i holds the points needed for rank i + 1. Index 0 is never tested as a threshold,
        /// but it is the lower end of the rank 1 slider. The loop in CheckRank stops at the first
        /// unmet entry, so the values must be in ascending order.
        /// </summary>
        public List<int> goldForRanks;
        /// <summary>
        /// Read at currentRank - 1, so it needs an entry for every rank the thresholds can reach.
        /// </summary>
        public List<string> nameOfRanks;
        [SerializeField]
        private VehicleDataController vehicleDataController;
        private int countOfPoints;
        private GoldController goldController;

        private string keyForRankSaving = "CountOfRankPoints";
        private string keyForCurrentRankSaving = "CurrentRank";

        public Action onRankUpdate;

        /// <summary>
        /// Ranks are 1-based; 1 is the lowest rank.
        /// </summary>
        private int _currentRank = 1;

        public int currentRank
        {
            get => _currentRank;
            set => _currentRank = value;
        }

        public int CountOfPoints
        {
            get => countOfPoints;
        }

        private void Awake()
        {
            vehicleDataController.OnSave += this.Save;
            vehicleDataController.OnLoad += this.Load;
            vehicleDataController.onDefaultStart += this.Load;
            this.goldController = MainController.instance.GetController<GoldController>();
            this.goldController.goldChanging += GoldChanging;
            // This runs before any Load, so it draws whatever countOfPoints holds at this point.
            this.UpdateSlider(this.countOfPoints);
        }

        private void GoldChanging()
        {
            // Points only ever rise to meet gold, so spending gold never lowers them. Example:
            // points 100 and gold 150 make points 150; gold then dropping to 120 leaves points at
            // 150.
            if(this.countOfPoints < this.goldController.gold)
            {
                this.countOfPoints += this.goldController.gold - this.countOfPoints;
                this.UpdateSlider(this.countOfPoints);
            }
        }

        public void UpdateSlider(int countOfPoints)
        {
            this.CalculateCurrentRank();
            this.rankText.text = this.currentRank.ToString();
            this.SetValueToSlider(countOfPoints);
        }

        /// <summary>
        /// The highest rank already announced. The popup in CheckRank fires only when a computed
        /// rank goes above it.
        /// </summary>
        private int previousRank = 1;

        /// <summary>
        /// This overload draws into widgets the caller passes in, such as those RankManager owns,
        /// instead of this object's own slider and texts.
        /// </summary>
        public void UpdateSlider(int countOfPoints, Slider slider, Text valueOfRank, Text rankText)
        {
            this.CalculateCurrentRank();
            rankText.text = this.currentRank.ToString();
            this.SetValueToSlider(countOfPoints, slider, valueOfRank);
        }

        /// <summary>
        /// Recomputes the rank from the points without updating currentTitle or raising
        /// onRankUpdate.
        /// </summary>
        public int GetCurrentRank()
        {
            this.CheckRank();
            return this.currentRank;
        }

        public void Save()
        {
            PlayerPrefs.SetInt(this.keyForRankSaving, this.countOfPoints);
            PlayerPrefs.SetInt(this.keyForCurrentRankSaving, this.currentRank);

            // Redraws after saving, so the shown rank matches the rank that was just stored.
            this.UpdateSlider(this.countOfPoints);
        }
        public void Load()
        {
            // Debug builds fall back to a different starting amount when no points are saved.
            if (Debug.isDebugBuild)
            {
                this.countOfPoints = PlayerPrefs.GetInt(this.keyForRankSaving, this.goldController.defaultGoldForDebug);
            }
            else
            {
                this.countOfPoints = PlayerPrefs.GetInt(this.keyForRankSaving, this.goldController.defaultGold);
            }
            this.currentRank = PlayerPrefs.GetInt(this.keyForCurrentRankSaving, 1);
            // previousRank is aligned with the restored rank before CheckRank, so loading a saved
            // rank does not trigger the rank-up popup again.
            this.previousRank = currentRank;
            this.CheckRank();
            this.UpdateSlider(this.countOfPoints);
        }

        private void SetValueToSlider(int value)
        {
            this.SetValueToSlider(value, this.slider, this.valueOfRank);
        }

        public void SetValueToSlider(int value, Slider slider, Text valueOfRank)
        {
            // Rank 9 and above always shows a full bar and "MAX", whatever the length of
            // goldForRanks.
            if(this.currentRank >= 9)
            {
                slider.value = 1f;
                valueOfRank.text = "MAX";
                return;
            }

            int tempFromRank;
            int tempToRank;
            // When currentRank is the last rank in the list, there is no next threshold, so the
            // target falls back to the current rank's own threshold.
            if(this.currentRank > this.goldForRanks.Count - 1)
            {
                tempToRank = this.currentRank;
            }
            else
            {
                tempToRank = this.currentRank + 1;
            }

            // Example: goldForRanks [0, 100, 300] with 150 points gives rank 2, a lower bound of
            // 100 and a target of 300. The label reads "150/300" and the slider is (150 - 100) /
            // (300 - 100) = 0.25.
            tempFromRank = this.goldForRanks[this.currentRank - 1];
            tempToRank = this.goldForRanks[tempToRank - 1];
            
            valueOfRank.text = value + "/" + tempToRank;
            float tempValue = value - tempFromRank;
            float tempRankValue = tempToRank - tempFromRank;

            slider.value = tempValue / tempRankValue;
        }

        private void CalculateCurrentRank()
        {
            this.CheckRank();
            this.currentTitle = this.nameOfRanks[this.currentRank - 1];
            this.onRankUpdate?.Invoke();
        }

        private void CheckRank()
        {
            // The rank is rebuilt from 1 on every call, so it can also go down if countOfPoints is
            // lowered.
            this.currentRank = 1;

            for (int i = 1; i < this.goldForRanks.Count; i++)
            {
                if(this.countOfPoints >= this.goldForRanks[i])
                {
                    this.currentRank++;
                }
                else
                {
                    break;
                }
            }

            if (this.previousRank < this.currentRank)
            {
                this.previousRank = this.currentRank;
                MIBEVO_Show.Instance.ShowNow();
            }
        }

        /// <summary>
        /// Editor context-menu helper that adds 5000 gold through the gold controller. GoldChanging
        /// then raises the points if gold is now above them.
        /// </summary>
        [ContextMenu("Add 550k")]
        public void AddGold()
        {
            this.goldController.AddGold(5000);
        }

        /// <summary>
        /// Editor context-menu helper that removes 5000 gold. The rank points stay where they are.
        /// </summary>
        [ContextMenu("Remove 550k")]
        public void RemoveGold()
        {
            this.goldController.RemoveGold(5000);
        }
    }
}
