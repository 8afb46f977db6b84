/*
 * A price-step multiplier and its relative weight in WholesaleValueSetter.
 */
using UnityEngine;

[System.Serializable]
public class ValueSetterData
{
    public int value;
    public float chance;
}
