/*
 * When a collider with the configured tag enters the trigger, this object is deactivated if
 * selfDestruction is set and set active otherwise.
 */
using UnityEngine;

public class AttachCargo : MonoBehaviour
{
    public GameObject cargoType;
    [SerializeField]
    private bool selfDestruction;
    [SerializeField]
    string tagOfEnteredCollider = "Untagged";

    void OnTriggerEnter(Collider other)
    {
        // Leaving the tag at its default "Untagged" turns the check off.
        if(tagOfEnteredCollider == "Untagged") { return; }
        if(other.CompareTag(tagOfEnteredCollider))
        {
            gameObject.SetActive(!selfDestruction);
        }
    }
}
