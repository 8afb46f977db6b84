/*
 * Declares the achievement screen with no behaviour beyond ScreenGoldVisualizer's.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class ScreenAchievement : ScreenGoldVisualizer
{
}
