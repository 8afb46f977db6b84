/*
 * Inherits the gold and booster display from ScreenGoldVisualizer and adds nothing.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class ScreenDillerShop : ScreenGoldVisualizer
{
}
