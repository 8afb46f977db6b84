/*
 * Inherits the gold and booster refresh from ScreenGoldVisualizer and adds nothing.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class ScreenSwitch : ScreenGoldVisualizer
    {
        
    }
}
