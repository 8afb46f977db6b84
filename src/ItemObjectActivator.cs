/*
 * Shows or hides every listed object, in array order, with one call.
 */
using UnityEngine;

public class ItemObjectActivator : MonoBehaviour
{    
    public GameObject[] objectsToActivate;
    
    public void SetActive(bool value)
    {
        for (int i = 0; i < objectsToActivate.Length; i++)
        {
            objectsToActivate[i].SetActive(value);
        }
    }
}
