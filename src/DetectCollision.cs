/*
 * Trigger callbacks that check whether the collider entering or leaving is tagged ConcretePump;
 * the arm reference is set in the Inspector.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour
{
    [SerializeField]
    public GameObject arm;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ConcretePump"))
        {
            return;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("ConcretePump"))
        {
            return;
        }
    }
}
