/*
 * Shows the player's gold and booster counts, read from GoldController, and refreshes both each
 * time the object is enabled; callers can refresh after a change through the public update
 * methods.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class ScreenGoldVisualizer : Screen, IGoldVisualizer
    {
        [Header("Gold Visualizer")]
        public Text goldText;
        public Text boosterText;

        public void OnEnable()
        {
            UpdateGold();
            UpdateBoosters();
        }

        public void UpdateGold()
        {
            Debug.Log("UpdateGold");
            // Unity's bool conversion on the Text skips the update when the reference is
            // unassigned or destroyed.
            if (goldText)
            {
                goldText.text = MainController.instance.GetController<GoldController>().gold.ToString();
            }
        }

        public void UpdateBoosters()
        {
            if (boosterText)
            {
                boosterText.text = MainController.instance.GetController<GoldController>().boosters.ToString();
            }
        }
    }
}
