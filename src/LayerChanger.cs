/*
 * Editor tools that move this object and its active children, or only the objects found earlier,
 * onto one layer, and that collect the children on a given layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class LayerChanger : MonoBehaviour
{
	
	public LayerMask   targetLayer;
	
	[Header("Finder")]
	public LayerMask   findingLayer;
	public List<Transform> findedObjects = new List<Transform>();
	
    [ContextMenu("ChangeInAllChild")]
    void ChangeInAllChild ()
    {
	    Transform[] childs = this.GetComponentsInChildren<Transform> ();
	    Change(childs);
    }
	
	void Change (Transform[] childs)
    {
	    int targetLayerOrder = 0;
	    // Finds the lowest layer in the mask, so mask 256 (or 768) gives layer 8; an empty mask
	    // changes nothing.
	    if (this.targetLayer.value == 0) return;
	    while ((1 << targetLayerOrder & this.targetLayer.value) == 0)
		{
				targetLayerOrder ++;
		}
		
	    foreach (var child in childs) {
		    child.gameObject.layer = targetLayerOrder;
	    }
    }
    
    [ContextMenu("Find")]
    void Find()
    {
    		findedObjects.Clear ();
	    Transform[] childs = this.GetComponentsInChildren<Transform> ();
	    for (int i = 0; i < childs.Length; i++) {
		   // This is an exact match, so findingLayer must also hold a single layer.
		   if ((1 << childs[i].gameObject.layer) == findingLayer.value) 
		   {
			    findedObjects.Add (childs[i]);
		   }
	    }
    }
    
    [ContextMenu("ChangeInFinded")]
    void ChangeInFinded()
    {
	    Change(findedObjects.ToArray());
    }
}
