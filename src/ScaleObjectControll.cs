/*
 * Starts the ScaleObject pulse either once at Start or on every enable, using the ScaleObject on
 * this object when none is assigned; repeated starts are ignored while it is already scaling.
 */
using UnityEngine;

public class ScaleObjectControll : MonoBehaviour
{

    public ScaleObjectStartType scaleObjectStartType;
    public ScaleObject scaleObject;


    private void Awake()
    {
        if (!scaleObject)
        {
            scaleObject = GetComponent<ScaleObject>();
        }
    }

    void Start()
    {
		if (scaleObjectStartType == ScaleObjectStartType.AtStart && scaleObject)
        {
            scaleObject.DoScale();
        }
    }

    private void OnEnable()
    {
        if (scaleObjectStartType == ScaleObjectStartType.OnEnable && scaleObject)
        {
            scaleObject.DoScale();
        }
    }
}
