/*
 * Lets a vehicle pick up a forward-mounted item from the candidates its searcher has collected,
 * and drop it again. Attach takes the item from any previous owner, parents it so that its pivot
 * sits on ItemAnchor, removes its physics body, raises attachItem and updates the on-screen
 * buttons. Detach reverses this. The item falls under gravity on a body locked to vertical
 * movement, and after three seconds a coroutine removes that body and turns its colliders back
 * into triggers. The activate button state depends on whether the held field tool has products to
 * use or room to collect them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Farming
{
public class ItemOwner : SomeOwner, MoveblePart
{    
	
	
	public Transform ItemAnchor;

	
	public SphereCollider interactZone;
	
	public override Item GetFirstItem()
	{
		// Returns the first candidate whose rule is ForwardItem, or null when there is none.
		return itemsToInteract.FirstOrDefault(x => x.itemRuleType == ItemRuleType.ForwardItem);		
	}

    [ContextMenu ("Put on Item Car")]
	public override void Attach()
	{					
		// Acts only when there are candidates and nothing is held, so a repeated call while
		// holding an item does nothing.
		if (itemsToInteract.Count > 0 && currentItem == null)
		{			
			var item = GetFirstItem();	
			currentItem = item;
			
			currentItem.SetMarkActive(false);
			
			if (currentItem.GetComponentInParent<SomeOwner>()) 
			{
				currentItem.GetComponentInParent<SomeOwner>().Detach();
			}			
		
				currentItem.transform.parent = transform;
				currentItem.transform.localRotation = ItemAnchor.transform.localRotation;
				currentItem.transform.position = ItemAnchor.transform.position;
				// Shifts the item by the gap between its pivot and the anchor. If the pivot ends
				// up at (0,1.5,0) and the anchor is at (0,1,0), the item moves by (0,-0.5,0),
				// which puts the pivot on the anchor.
				currentItem.transform.position += (ItemAnchor.transform.position - currentItem.pivot.position);		
			
			movingParts = currentItem.GetComponent<VehicleController>();

			itemsToInteract.Remove(item);
		
			if (attachItem != null)
			{
				attachItem(currentItem.itemType, currentItem);
			}

            sc.ShowThrowButton(currentItem.itemType);
            sc.HidePickUpButton();
			
			CheckActivateButton();			

            if (currentItem.GetComponent<Rigidbody>())
            {
                // Without its own body, the item moves with the vehicle as a child.
                Destroy(currentItem.GetComponent<Rigidbody>());
            }

            Collider[] cols = currentItem.transform.GetComponentsInChildren<Collider>();

            foreach (Collider col in cols)
            {
                col.isTrigger = false;
            }			
			
			if (currentItem.isActivateOnAttach)
			{
				AddonActivate();
			}
		}
	}	

	public override void CheckActivateButton()
	{		
		// When this owner sits under a MultiOwner, that owner decides the button state for all of
		// its parts.
		var mOwner = GetComponentInParent<MultiOwner>();

		if (mOwner){
			mOwner.CheckActivateButton();
		}
		else
		{
			SimpleCheckActivateButton();
		}	
	}

	public void SimpleCheckActivateButton()
	{
		// Only held items that have a FieldRayCaster somewhere below them get an activate button.
		if (currentItem && currentItem.GetComponentInChildren<FieldRayCaster>())			
		{
			sc.ShowActivateAddonButton();

			var itemStorage = currentItem.GetComponent<ItemStorage>();

			if (!itemStorage)
			{
				if (GetComponentInChildren<Harvester>())
				{
					itemStorage = GetComponentInChildren<Harvester>().GetComponent<ItemStorage>();
                    // The button stays usable unless the harvester storage is at maxProductCount
                    // and none of its products is partly filled.
                    sc.SetActivateButtonInteractable(!itemStorage || itemStorage.GetProductCount() != itemStorage.maxProductCount || itemStorage.isHaveNotFullProducts());                    

                    if (itemStorage)
                    if (itemStorage.GetProductCount() == itemStorage.maxProductCount && !itemStorage.isHaveNotFullProducts())
                        {
                        AddonDeactivate();
                        (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("Storage full");
                    }
                }
			}
			else
			{					
				// A tool with its own storage, one that spreads something, can only be activated
				// while it holds at least one product.
				sc.SetActivateButtonInteractable(itemStorage && currentItem.GetComponent<ItemStorage>().GetProductCount() > 0);
            }
		}
	}

    [ContextMenu ("Take off Item from car")]
	public override void Detach()
	{
		AddonDeactivate();		
		
		currentItem.transform.parent = null; 
		Rigidbody rb;
		
		if (currentItem.gameObject.GetComponent<Rigidbody>() == null)
		{
			rb = currentItem.gameObject.AddComponent<Rigidbody>();
		}
		else
		{
			rb = currentItem.gameObject.GetComponent<Rigidbody>();
		}
		// X and Z are locked, so the released item can only drop straight down.
		rb.mass = 100;
		rb.useGravity = true;
		rb.isKinematic = false;
		rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;		
				
		Collider[] cols = currentItem.transform.GetComponentsInChildren<Collider>();
		
		foreach (Collider col in cols)
		{			
			col.isTrigger = false;
		}
		
		if (deattachItem != null)
		{
			// Raised before currentItem is cleared, so listeners still get the item.
			deattachItem (currentItem.itemType, currentItem);
		}
		
		currentItem.SetMarkActive(true);		
		
		currentItem = null;
		movingParts = null;


		sc.HideThrowButton();
		sc.HideActivateAdoonButton();
		
		CheckActivateButton();		
		
		// The body and the collider list are handed over because currentItem is already null at
		// this point.
		StartCoroutine(cr_DropPart(rb,cols));
	}

	/// <summary>
	/// Starts at the parent, so the child's own components are never checked. It returns the
	/// nearest ancestor that has T, or null once it passes the root.
	/// </summary>
	private T GetComponentInParent<T>(Transform child) where T : Item 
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
				return GetComponentInParent<T> (parent);
			}
		}
		else
		{
			return null;
		}
	}
	
	
    IEnumerator cr_DropPart(Rigidbody rb, Collider[] cols)
    {
		yield return new WaitForSeconds(3);
		if (rb == null) yield break; // attached again: Attach removed the body
		Destroy(rb);
		foreach (Collider col in cols)
		{
			Debug.Log(col.name);
			// Back in trigger mode, searcher triggers can detect the resting item again.
			col.isTrigger = true;
		}		
	}
	
	public override void AddonActivate()
	{
		base.AddonActivate();
	}
	
	public override void AddonDeactivate()
	{
		base.AddonDeactivate();
	}
	
	public bool isAllKeysDifferent(Dictionary<string, bool> oldParts, Dictionary<string, bool> newParts)
	{
		// Returns true only when every key in oldParts has a different value in newParts. An empty
		// oldParts gives true, and a key missing from newParts throws KeyNotFoundException.
		foreach(KeyValuePair<string, bool> p in oldParts)
		{
			if (newParts[p.Key].Equals(p.Value)) return false;
		}
		return true;
	}

	public void SetPlant (Plant plant)
	{
		var seeds = GetComponentsInChildren<Seeds> ();

		foreach (Seeds s in seeds) 
		{
			// Gives every Seeds component under this owner the same plant.
			s.plant = plant;
		}
	}

    private void OnEnable()
    {
        // These are static events, so an angle limit on any VehicleController resets this owner's
        // moving parts.
        VehicleController.OnAngleMax += ResetMoving;
        VehicleController.OnAngleMin += ResetMoving;        
    }

    private void OnDisable()
    {
        VehicleController.OnAngleMax -= ResetMoving;
        VehicleController.OnAngleMin -= ResetMoving;
    }

    public override void SetActiveZone(bool value)
	{
		interactZone.enabled = value;
	}
}
}
