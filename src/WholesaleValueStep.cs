/*
 * One simulated step: the price before it and the price after it.
 */
using UnityEngine;

[System.Serializable]
public class WholesaleValueStep
{
    public float valueBefore;
    public float value;
}
