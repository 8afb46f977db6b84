/*
 * Serializable data for one purchasable item (product id, sprite, count and a parameterless
 * UnityEvent) that can be edited in the inspector.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

[Serializable]
public class InApp {
	public int productID;
	public Sprite mainSprite;
	public int count;
	public OnPurchaseCompletedEvent completeEvent;
}

[Serializable]
public class OnPurchaseCompletedEvent : UnityEngine.Events.UnityEvent
{   
}
