/*
 * Three field kinds: Default at zero, Silos at one, Grass at two.
 */
using UnityEngine;

public enum FieldType
{
    Default,
    Silos,
    Grass,
}
