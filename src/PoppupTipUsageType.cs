/*
 * Tells whether a popup tip concerns a Car, zero, or an Item, one.
 */
using UnityEngine;

public enum PoppupTipUsageType
{
    Car,
    Item
}
