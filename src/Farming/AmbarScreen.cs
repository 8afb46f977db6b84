/*
 * Declares a screen that adds no members to ScreenGoldVisualizer.
 */
namespace Farming
{
    public class AmbarScreen : ScreenGoldVisualizer
    {

    }
}
