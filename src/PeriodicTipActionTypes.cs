/*
 * Defines tip actions, tutorial or map, and a None, All or One weight.
 */
using UnityEngine;

public enum PeriodicTipActionTypes
{
	GoToTutorial,
	GoToMap
}

public enum PeriodicTipActionWeight
{
	None,
	All,
	One
}
