/// <summary>
/// A screen that adds no members to ScreenGoldVisualizer.
/// </summary>
public class ScreenAboutRanks : Farming.ScreenGoldVisualizer
{

}
