/*
 * Three light states: OFF at zero, NEAR at one, FAR at two.
 */
using UnityEngine;

public enum LightStates
{
    OFF, NEAR, FAR
}
