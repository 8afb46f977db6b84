/*
 * Parking spot that moves a bought object onto its own position and rotation. It tracks occupancy
 * from non-trigger colliders that do not belong to the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParkingPlace : MonoBehaviour
{
    #region Fields/Properties Inspector
    public bool isEmpty = true;
    private List<Collider> collidersInside = new List<Collider>();
    #endregion

    public void AddObjectToParking(Transform objectT)
    {
        objectT.position = transform.position;
        objectT.rotation = transform.rotation;
    }

    private void OnTriggerExit(Collider other)
    {
        collidersInside.Remove(other);
        // The spot becomes empty only when the last tracked collider leaves, so a car with two
        // colliders keeps it occupied until both exit.
        if (collidersInside.Count == 0)
        {
            isEmpty = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.isTrigger || other.GetComponentInParent<Farming.Player>() != null)
            return;
        collidersInside.Add(other);
        isEmpty = false;
    }
}
