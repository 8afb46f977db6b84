/*
 * Asset that holds the wheel slots and the spin settings. GetRandItem picks a slot either
 * uniformly or by each slot's chance weight.
 */
using UnityEngine;

namespace VALRABEX.Plugins.Rewards
{
    public class SpinWheelSetup : ScriptableObject
    {
        [Header("Награды")]
        public RewardItem[] rewardsList;
        [Header("Скорость вращения")]
        public int speed;
        [Header("Границы продолжительности вращения")]
        public int spinDurationMin;
        public int spinDurationMax;
        [Header("Использовать ли шансы")]
        public bool useChances = true;

        public int GetReward(int id)
        {
            return rewardsList[Mathf.Clamp(id, 0, rewardsList.Length - 1)].count;
        }

        public int GetRandItem()
        {
            if (!useChances)
            {
                return Random.Range(0, rewardsList.Length);
            }
            else
            {
                // With chances 50, 30 and 20 the sum is 100; slot 0 covers 0–49 and slot 1 covers
                // 50–79, so a roll of 65 returns slot 1. A slot with 0 chance is never picked.
                var rand = Random.Range(0, GetTotalChanceSum());
                var rangeStart = 0;
                for (var a = 0; a < rewardsList.Length; a++)
                {
                    if (rangeStart <= rand && rand < rangeStart + rewardsList[a].chance)
                    {
                        return a;
                    }
                    rangeStart += rewardsList[a].chance;
                }
            }
            // If no range matches, the method falls back to slot 0.
            return 0;
        }

        int GetTotalChanceSum()
        {
            var result = 0;
            for (var a = 0; a < rewardsList.Length; a++)
            {
                result += rewardsList[a].chance;
            }
            return result;
        }
    }
}
