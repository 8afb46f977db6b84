/*
 * Steps a set of lights through the cycle OFF, NEAR, FAR and back to OFF. Each ChangeLight call
 * applies the next state's range and intensity to every light and returns the new state.
 */
using UnityEngine;

public class HeadLights : MonoBehaviour
{
    public Light[] lights;
    public LightStates lightState;

    private void OnEnable()
    {
        // Setting FAR before the step means every enable ends with the lights switched off.
        lightState = LightStates.FAR;
        ChangeLight();
    }
    public LightStates ChangeLight()
    {
        if (lightState == LightStates.OFF)
        {
            lightState = LightStates.NEAR;
            foreach (Light light in lights)
            {
                light.range = 30;
                light.intensity = 3;
                light.enabled = true;
            }
        }
        else if (lightState == LightStates.NEAR)
        {
            lightState = LightStates.FAR;
            foreach (Light light in lights)
            {
                light.range = 50;
                light.intensity = 8;
                light.enabled = true;
            }
        }
        else if (lightState == LightStates.FAR)
        {
            lightState = LightStates.OFF;
            foreach (Light light in lights)
            {
                light.enabled = false;
            }
        }

        return lightState;
    }
}
