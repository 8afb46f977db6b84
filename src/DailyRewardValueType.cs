/*
 * Two reward value kinds, def at zero and extra at one.
 */
using UnityEngine;

public enum DailyRewardValueType
{
    def,
    extra
}
