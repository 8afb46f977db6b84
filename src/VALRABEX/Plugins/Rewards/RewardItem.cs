/*
 * Serializable wheel slot that pairs a reward amount with its relative weight.
 */
using System;
using UnityEngine;

namespace VALRABEX.Plugins.Rewards
{
    [Serializable]
    public class RewardItem
    {
        public int count;
        public int chance;
    }
}
