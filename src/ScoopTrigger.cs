/*
 * Relays the scoop's trigger contacts to ScoopController flags. Staying inside a tagged collider
 * sets correctZone, underGround or inGarbage, and exiting clears that flag.
 */
using UnityEngine;

public class ScoopTrigger : MonoBehaviour
{
    [SerializeField]
    private ScoopController scoopController;

    void OnTriggerStay(Collider other)
    {

        if (other.CompareTag("CorrectZone"))
        {
            scoopController.correctZone = true;
        }
        // Terrain and Ground both set underGround; exiting one clears it until the next
        // OnTriggerStay from the other sets it again.
        if (other.CompareTag("Terrain"))
        {
            scoopController.underGround = true;
        }

        if (other.CompareTag("Ground"))
        {
            scoopController.underGround = true;
        }

        if (other.CompareTag("Garbage"))
        {
            scoopController.inGarbage = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        
        if (other.CompareTag("CorrectZone"))
        {
            scoopController.correctZone = false;
        }
        if (other.CompareTag("Terrain"))
        {
            scoopController.underGround = false;
        }

        if (other.CompareTag("Garbage"))
        {
            scoopController.inGarbage = false;
        }
        if (other.CompareTag("Ground"))
        {
            scoopController.underGround = false;
        }
    }


}
