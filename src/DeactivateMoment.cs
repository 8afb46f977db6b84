/*
 * Two moments, Start and Awake, numbered zero and one in that order.
 */
using UnityEngine;

public enum DeactivateMoment
{
    Start,
    Awake,
}
