/*
 * Trigger callbacks that check the other collider against a configurable tag, which defaults to
 * CorrectZone; the in-zone and out-of-zone messages are set in the Inspector.
 */
using UnityEngine;

public class InCorrectZone : MonoBehaviour
{
    [SerializeField]
    private string TagObjectNeededInZone = "CorrectZone";
    [SerializeField]
    private string messageOutZone = "None";
    [SerializeField]
    private string messageInZone;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(TagObjectNeededInZone))
        {

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(TagObjectNeededInZone))
        {

        }
    }

    private void OnDisable()
    {
    }
}
