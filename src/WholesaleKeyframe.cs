/*
 * One price key in a product's series; AddKey fills only value.
 */
using Farming;
using UnityEngine;

[System.Serializable]
public class WholesaleKeyframe
{
    [OneLine.Width(20)] public int value;
    [HideInInspector] [OneLine.Width(10)] public int time;
}
