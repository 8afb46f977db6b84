/*
 * Two item rules, ForwardItem at zero and BackwardItem at one.
 */
using UnityEngine;

public enum ItemRuleType { ForwardItem, BackwardItem }
