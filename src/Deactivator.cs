/*
 * Turns off every object in objectsToDeactivate when the moment is set to Awake, and does so
 * during Start; other moments do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Deactivator : MonoBehaviour
{

    public DeactivateMoment deactivateMoment;
    public GameObject[] objectsToDeactivate;
    void Start()
    {
        if (deactivateMoment == DeactivateMoment.Awake)
        {
            Deactivate();
        }
    }
    void Deactivate()
    {
        for (int i = 0; i < objectsToDeactivate.Length; i++)
        {
            objectsToDeactivate[i].SetActive(false);
        }
    }
}
