/// <summary>
/// Anything that redraws gold and booster displays when asked to refresh.
/// </summary>
public interface IGoldVisualizer
{
    void UpdateGold();
    void UpdateBoosters();
}
