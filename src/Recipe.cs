/*
 * Asset pairing input products with a single output product, created from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class Recipe : ScriptableObject
{
    public RecipeProductData[] inputProductDatas;
    public RecipeProductData outputProductData;
}
