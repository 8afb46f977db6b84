/*
 * Holds a lighting object and a list of targets; MultiMission calls AddLight at mission start when
 * this component is present.
 */
using UnityEngine;

public class AddLighting: MonoBehaviour
{
    public GameObject Lighting;
    public GameObject[] Objects;

    

    public void AddLight()
    {
        Quaternion q = new Quaternion();
        foreach (var obj in Objects)
        {
        }
    }
}
