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

    void EnableConcrete(bool param)
    {
        if (correctZone)
        {
            concreteParticle.SetActive(param);
        }
    }

    public void ReachCorrectZone(bool param)
    {
        correctZone = param;
    }
}
