/*
 * Picks a random price change by weighted choice among configured multipliers, biased toward the
 * current tendency.
 */
using UnityEngine;

[System.Serializable]
public class WholesaleValueSetter
{
    [SerializeField] [OneLine.OneLine(Header = OneLine.LineHeader.Short)] private ValueSetterData[] datas;
    [SerializeField] private float tendentionBonus = 0.2f;
    [SerializeField] private float modificatorCoeff = 0.05f;
    [SerializeField] private float deltaModifPercents = 0.1f;

    public int GetValue(int maxProductCost, bool isUpTendention = false, bool isDownTendention = false)
    {
        // Works on copies so the tendency bonus never builds up in the configured chances.
        ValueSetterData[] dataWithBonuses = new ValueSetterData[datas.Length];

        for(int i = 0; i < dataWithBonuses.Length; i++)
        {
            dataWithBonuses[i] = new ValueSetterData();
            dataWithBonuses[i].chance = datas[i].chance;
            dataWithBonuses[i].value = datas[i].value;
        }

        float maxChance = 0;
        for (int i = 0; i < dataWithBonuses.Length; i++)
        {
            // With tendentionBonus 0.2, a positive entry weighted 1.0 becomes 1.2 under an up
            // tendency.
            if (isUpTendention && dataWithBonuses[i].value > 0)
            {
                dataWithBonuses[i].chance += dataWithBonuses[i].chance * tendentionBonus;
            }
            else if (isDownTendention && dataWithBonuses[i].value < 0)
            {
                dataWithBonuses[i].chance += dataWithBonuses[i].chance * tendentionBonus;
            }

            maxChance += dataWithBonuses[i].chance;
        }

        // Subtracting each weight until the draw falls below one picks entries in proportion to
        // their weights.
        float randomValue = UnityEngine.Random.Range(0, maxChance);
        for(int i = 0; i < dataWithBonuses.Length; i++)
        {
            if(randomValue < dataWithBonuses[i].chance)
            {
                // The size is a share of the max cost with a spread: max 200 gives 10 and a range
                // of 9 to 11, truncated, so a multiplier of 2 gives 18 or 20, rarely 22.
                float maxModifValue = maxProductCost * modificatorCoeff;
                return (dataWithBonuses[i].value * (int)UnityEngine.Random.Range(maxModifValue - maxModifValue * deltaModifPercents, maxModifValue + maxModifValue * deltaModifPercents));
            }

            randomValue -= dataWithBonuses[i].chance;
        }

        // Reached when nothing is picked, such as with no entries, leaving the step's price
        // unchanged.
        return 0;
    }
}
