/*
 * Eight storage kinds, All at zero through Animals at seven.
 */
using UnityEngine;

public enum StorageType
{
    All,
    OnlyFillProducts,
    WithoutFillProducts,
    Seeds,
    Gasolines,
    Fertilizers,
    Water,
    Animals
}
