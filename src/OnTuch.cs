/*
 * Sets a named entry in VehicleController.conditions to startState at Start, then latches it to
 * true the first time a ray 0.1 units straight down hits the named layer; an empty conditionName
 * turns off both steps.
 */
using UnityEngine;

public class OnTuch : MonoBehaviour
{
    public bool startState;
    public string layerName = string.Empty;
    public string conditionName = string.Empty;

    void Start()
    {
        if (conditionName != string.Empty)
        {
            VehicleController.conditions[conditionName] = startState;
        }
    }

    void Update()
    {
        if (conditionName != string.Empty && !VehicleController.conditions[conditionName])
        {
            if (Physics.Raycast(transform.position, Vector3.down, 0.1f, 1 << LayerMask.NameToLayer(layerName)))
            {
                VehicleController.conditions[conditionName] = true;
            }
        }
    }
}
