/*
 * Switches an attachment's field raycasters on or off.
 */
using UnityEngine;

public class RaycastsOwner : MonoBehaviour {

    [Header("For Concret Raycasters")]
    public Farming.FieldRayCaster[] raycasters;

    public void SetActiveRaycasters(bool value)
    {
        Farming.FieldRayCaster[] rcs;
        // An empty Inspector array means automatic lookup. A HarvesterSilos takes only the
        // raycasters under the first ItemOwner in its hierarchy; anything else takes every
        // raycaster under the root.
        if (raycasters.Length == 0)
        {
            if(this is HarvesterSilos)
            {
                rcs = transform.root.GetComponentInChildren<Farming.ItemOwner>().GetComponentsInChildren<Farming.FieldRayCaster>();
            }
            else
            rcs = transform.root.GetComponentsInChildren<Farming.FieldRayCaster>();
        }
        else
        {
            rcs = raycasters;
        }
        
        foreach (Farming.FieldRayCaster rc in rcs)
        {
            rc.isActive = value;
        }
    }
}
