/*
 * Shows a serialized array of objects as a growing prefix. Each ActivatePart call with a matching
 * key advances a counter that wraps back to zero. The first counter-many objects are then active
 * and the rest are hidden.
 */
using UnityEngine;

public class ActivateEarth : MonoBehaviour
{
    [SerializeField]
    private string keyOfActivation;
    [SerializeField]
    private GameObject[] objectsToactivate;
    [SerializeField]
    private int ActivatedNow;
    // Use this for initialization
    void Start()
    {
        Subscribing();
    }

    void OnDestroy()
    {
        Unsubscribing();
    }

    private void Subscribing()
    {
    }

    private void Unsubscribing()
    {
    }

    public void ActivatePart(string key, int value)
    {
        if(key != keyOfActivation)
        {
            return;
        }

        if(objectsToactivate == null || objectsToactivate.Length == 0)
        {
            return;
        }
        // With three objects the counter runs 1, 2, 3, then 0 on the fourth match, so the modulus
        // of Length plus one puts the all-hidden state into the cycle.
        ActivatedNow++;
        ActivatedNow %= (objectsToactivate.Length + 1);
        for(int i = 0; i < objectsToactivate.Length; i++)
        {
            objectsToactivate[i].SetActive(i < ActivatedNow);
        }
    }
}
