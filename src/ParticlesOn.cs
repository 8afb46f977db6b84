/*
 * Turns emission on for every listed particle system while the named CnInputManager axis is
 * nonzero, and off when it reads exactly zero, starting off in Awake. The systems' objects are set
 * active in both cases.
 */
using UnityEngine;
using CnControls;

public class ParticlesOn : MonoBehaviour {
    public string axisName;
    public ParticleSystem[] particles;

    private void Awake()
    {
        StopEmit();
    }

    void Update () {
        float inputValue = CnInputManager.GetAxis(axisName);
        if (inputValue == 0)
        {
            StopEmit();
        }
        else
        {
            StartEmit();
        }
    }

    private void StopEmit()
    {
        foreach (ParticleSystem item in particles)
        {
            item.gameObject.SetActive(true);
            item.enableEmission = false;
        }
    }

    private void StartEmit()
    {
        foreach (ParticleSystem item in particles)
        {
            item.gameObject.SetActive(true);
            item.enableEmission = true;
        }
    }
}
