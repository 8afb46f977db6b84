/*
 * Attachable object data: pivot for anchor alignment, pickup rule and type.
 */
using Farming;
using UnityEngine;

public class Item : PlayerObject
{
    public Transform pivot;   

    public ItemRuleType itemRuleType;
    public ItemType itemType;
    
    public bool isActivateOnAttach;
}
