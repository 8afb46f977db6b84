/*
 * One product type and its amount, used as a recipe's input or output entry.
 */
using UnityEngine;

[System.Serializable]
public class RecipeProductData
{
    public ProductType productType;
    public float amount;
}
