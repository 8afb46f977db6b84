/*
 * Vehicle control that shows or hides a concrete particle object, but only while ReachCorrectZone
 * last reported that the vehicle is in the correct zone.
 */
using UnityEngine;

public class ConcreteController : Farming.VehicleControl
{
    [SerializeField]
    private GameObject concreteParticle;
    [SerializeField]
    private bool correctZone;
    // Use this for initialization
    void Start()
    {
        correctZone = false;
    }

    void OnDestroy()
    {
    }

    void EnableConcrete(bool isEnabled)
    {
        // Outside the zone the particle keeps its current state, so one already shown stays shown.
        if (correctZone)
        {
            concreteParticle.SetActive(isEnabled);
        }
    }

    public void ReachCorrectZone(bool isInCorrectZone)
    {
        correctZone = isInCorrectZone;
    }
}
