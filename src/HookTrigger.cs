/*
 * Passes contact with any CargoAttach-tagged collider to the hook controller, with that object's
 * AttachCargo cargoType as the template to copy.
 */
using UnityEngine;

public class HookTrigger : MonoBehaviour
{
    [SerializeField]
    private HookController hookController;
    [SerializeField]
    private string keyHooked;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("CargoAttach"))
        {
            hookController.Grabb(other.gameObject.GetComponent<AttachCargo>().cargoType);
        }
    }
}
