/*
 * Drives every AudioZone in the scene from one coroutine. Zones are collected once in Start; then,
 * every crDelay seconds, each zone gets Tick with crDelay as its elapsed time.
 */
using UnityEngine;
using Farming;
using System.Collections;

public class AudioZoneController : Controller
{
    AudioZone[] zones;

    [SerializeField]
    float crDelay = .5f;

    private void Start()
    {
        zones = GameObject.FindObjectsOfType<AudioZone>();  
        StartCoroutine(cr_PlaySound());
    }

    IEnumerator cr_PlaySound()
    {
        var delay = new WaitForSeconds(crDelay);
        while (enabled)
        {
            yield return delay;

            for (int i = 0; i < zones.Length; i++)
            {
                zones[i].Tick(crDelay);
            }
        }
    }
    
}
