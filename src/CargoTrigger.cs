/*
 * Tracks whether an object tagged Scoop is inside this trigger: entering sets InTruck to true and
 * leaving sets it to false.
 */
using UnityEngine;

public class CargoTrigger : MonoBehaviour {


    private bool InTruck = false;
    // Use this for initialization
    void Start () {

	}

    void OnTriggerEnter (Collider other) {
        OnScoopTriggered (true, other);
    }

    void OnTriggerExit (Collider other) {
        OnScoopTriggered (false, other);
    }

    /// <summary>
    /// Colliders without the Scoop tag leave the flag unchanged.
    /// </summary>
    private void OnScoopTriggered (bool InTrigger, Collider other) {
        if (other.CompareTag ("Scoop")) {
            // Cargo is still inside the truck
            InTruck = InTrigger;
        }
    }

    private void OnCargoInTruckListener (string key, int value) {

    }
}
