/*
 * Holds one reward's amounts as type/value pairs and looks an amount up by its type.
 */
using System;

namespace VALRABEX.Plugins.DailyReward
{
    [Serializable]
    public class DailyRewardElement
    {
        public DailyRewardValue[] values = new DailyRewardValue[0];

        public DailyRewardValue GetValueByType(DailyRewardValueType type)
        {
            foreach (DailyRewardValue rewardValue in values)
            {
                if (rewardValue.type == type)
                {
                    // When a type appears twice, the first entry in the array wins.
                    return rewardValue;
                }
            }

            // A missing type gives a new entry with value 0, not null, and that entry is not added
            // to values.
            return new DailyRewardValue { type = type };
        }
    }

    [Serializable]
    public class DailyRewardValue
    {
        public DailyRewardValueType type;
        public int value;
    }
}
