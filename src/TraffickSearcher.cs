/*
 * Stops its parent traffic car while any solid collider on the traffic layer is inside this
 * trigger, and restarts the car once the last one leaves. Without a parent car, the object turns
 * itself off.
 */
using System.Collections.Generic;
using UnityEngine;

public class TraffickSearcher : MonoBehaviour
{
    private TraffickCar traffickCar;
    private List<Collider> innerColliders = new List<Collider>();

    private void Start()
    {
        traffickCar = GetComponentInParent<TraffickCar>();
        if (!traffickCar)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Trigger colliders are ignored, so another car's searcher never stops this one.
        if (!other.isTrigger && !innerColliders.Contains(other) && other.gameObject.layer == LayerMask.NameToLayer("TrafficObject"))
        {
            innerColliders.Add(other);
            traffickCar.StopMove();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (innerColliders.Contains(other))
        {
            innerColliders.Remove(other);
            if (innerColliders.Count == 0) 
            {
                traffickCar.StartMove();
            }
        }
    }

    private void OnDisable()
    {
        // Cleared when disabled, so a reused pooled car starts with no blockers.
        innerColliders.Clear();
    }
}
