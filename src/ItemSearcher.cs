/*
 * Maintains the list of items the owner can interact with, using trigger contacts. Each entering
 * collider is traced up its parents to an Item. Items that pass the optional type filter are added
 * to the owner's itemsToInteract list once. The trailer or pick-up button is shown when the owner
 * holds nothing. On exit the item leaves the list, and the matching button is hidden once the
 * owner reports no first item.
 */
using Farming;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemSearcher : MonoBehaviour
{    
    private ScreenControl _sc;   

    public SomeOwner someOwner;

    public bool isLockedForConcretItems;
    public ItemType[] concretTypes;
    
    private ScreenControl sc
    {
        get
        {
            // Looked up on first use and cached, because the screen may not exist yet during
            // Awake.
            if (_sc == null)
            {
                _sc = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;
            }
            return _sc;
        }
    }

    private void Awake()
    {
        if (someOwner == null)
        {
            // An owner set in the Inspector is kept. Otherwise the nearest one in the parents is
            // used.
            someOwner = GetComponentInParent<SomeOwner>();
        }
    }

    private void OnTriggerEnter(Collider other)
    {			
		var item = GetComponentInParent<Item>(other.transform);
		
		// The Contains check prevents duplicates when several colliders of one item enter the
		// trigger.
		if (item && CheckForConcretType(item.itemType) && !someOwner.itemsToInteract.Contains(item))
        {
			
			someOwner.itemsToInteract.Add(item);
					
            if (item.itemRuleType == ItemRuleType.BackwardItem)
            {
                if (someOwner.currentItem == null && someOwner is TrailerOwner)
                {                    
                    // The button shows the owner's first item type, which may differ from the item
                    // that just entered.
                    sc.ShowAddTrailerButton(someOwner.GetFirstItem().itemType);
                }
            }
            else if (item.itemRuleType == ItemRuleType.ForwardItem && someOwner.currentItem == null && someOwner is ItemOwner)
            {                
                sc.ShowPickUpButton(someOwner.GetFirstItem().itemType);                                
            }
        }
    }	

	private void OnTriggerExit(Collider other)
	{
		var item = GetComponentInParent<Item>(other.transform);

		if (item && CheckForConcretType(item.itemType))
        {
			someOwner.itemsToInteract.Remove(item);
					
            if (item.itemRuleType == ItemRuleType.BackwardItem)
            {
                // The button is hidden only when no candidates remain, so another trailer still in
                // range keeps it visible.
                if (someOwner is TrailerOwner && someOwner.GetFirstItem() == null)
                {                   
                    sc.HideAddTrailerButton();
                }
            }
            else if (item.itemRuleType == ItemRuleType.ForwardItem && someOwner is ItemOwner && someOwner.GetFirstItem() == null)
            {               
                sc.HidePickUpButton();
            }
        }
	}

    private bool CheckForConcretType(ItemType type)
    {
      
        // An unlocked searcher accepts every type. A locked one accepts only the types in
        // concretTypes.
        if (isLockedForConcretItems && !concretTypes.Contains(type))
        {          
            return false;
        }
        return true;        
    }

    /// <summary>
    /// Skips the collider's own object and returns the nearest ancestor that has T, or null after
    /// the root.
    /// </summary>
    private T GetComponentInParent<T>(Transform child) where T : Item
	{
		var parent = child.transform.parent;
		
		if (parent != null)
		{			
			if (parent.GetComponent<T>())
			{
				return parent.GetComponent<T> ();
			}
			else
			{				
				return GetComponentInParent<T> (parent);
			}
		}
		else
		{
			return null;
		}
	}

	private T GetComponentInParentInVehicle<T>(Transform child) where T : Vehicle
	{
		var parent = child.transform.parent;

		if (parent != null)
		{
			if (parent.GetComponent<T>())
			{
				return parent.GetComponent<T>();
			}
			else
			{
				return GetComponentInParentInVehicle<T>(parent);
			}
		}
		else
		{
			return null;
		}
	}
}
