/*
 * Adds a product's type, price bounds and start price to its step and key series.
 */
using UnityEngine;
using Farming;

[System.Serializable]
public class WholesaleProductData : WholesaleValueStepsData
{
    [OneLine.Weight(2)] public ProductType type;
    [OneLine.Weight(1)] public int minSellCost;
    [OneLine.Weight(1)] public int maxSellcost;
    [OneLine.Weight(1)] public int startValue;
}
