/*
 * Hides traffic cars that come close to other players' vehicles and shows them again once they are
 * clear. The traffic controllers' add and remove events tell it which cars exist, and the vehicle
 * data controller tells it which vehicles to watch. Once per checkDelay a coroutine rebuilds the
 * set of cars within hidenRange of any watched vehicle that is near the active one. It then calls
 * Hide on those cars and Show on every other car. OnDisable undoes each subscription made in
 * OnEnable, so a disabled hider stops getting callbacks.
 */
using Farming;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficHidenController : MonoBehaviour
{
    /// <summary>
    /// Set by the current-car change event; every distance to a watched vehicle is measured from
    /// here.
    /// </summary>
    public Transform curActiveTransform;
    public List<Transform> playersTransforms = new List<Transform>();
    public TraffickController[] trafficControllers;
    public List<TrafficHidenObject> trafficHidenObjects;

    public float checkDelay = 1;
    public float hidenRange = 50f;

    /// <summary>
    /// Only watched vehicles within this distance of the active transform are checked, so a vehicle
    /// 160 units away hides nothing even if cars surround it.
    /// </summary>
    private float spawnRange = 150f;
    /// <summary>
    /// Cleared at the start of each check, so a car that has left every zone is shown again on the
    /// next pass.
    /// </summary>
    private List<TrafficHidenObject> hidenObjectsInZone = new List<TrafficHidenObject>();
    private Collider[] overlappedColliders;
    private TrafficHidenObject hidenObject;

    private void OnChangePlayerTransform(Transform playerT)
    {
        curActiveTransform = playerT;
    }

    private void OnEnable()
    {
        MainController.instance.GetController<PlayerController>().OnChangeCurrentCar += OnChangePlayerTransform;
        MainController.instance.GetController<VehicleDataController>().OnAddPlayerObject += AddToList;

        for (int i = 0; i < trafficControllers.Length; i++)
        {
            trafficControllers[i].OnAddTrafficGO += AddToTrafficList;
            trafficControllers[i].OnRemoveTrafficGO += RemoveFromTrafficList;
        }

        StartCoroutine(CheckHidenObjects());
    }

    private void OnDisable()
    {
        if (MainController.instance != null)
        {
            MainController.instance.GetController<PlayerController>().OnChangeCurrentCar -= OnChangePlayerTransform;
            MainController.instance.GetController<VehicleDataController>().OnAddPlayerObject -= AddToList;
            for (int i = 0; i < trafficControllers.Length; i++)
            {
                trafficControllers[i].OnAddTrafficGO -= AddToTrafficList;
                trafficControllers[i].OnRemoveTrafficGO -= RemoveFromTrafficList;
            }
        }
    }

    private void AddToList(PlayerObject playerObject)
    {
        playersTransforms.Add(playerObject.transform);
    }

    private void AddToTrafficList(Transform trafficTransform)
    {
        trafficHidenObjects.Add(trafficTransform.GetComponent<TrafficHidenObject>());
    }

    private void RemoveFromTrafficList(Transform trafficTransform)
    {
        trafficHidenObjects.Remove(trafficTransform.GetComponent<TrafficHidenObject>());
    }

    private IEnumerator CheckHidenObjects()
    {
        // WaitForSeconds keeps the seconds it was built with, so a later change to checkDelay only
        // takes effect when the coroutine starts again.
        WaitForSeconds delay = new WaitForSeconds(checkDelay);

        while (this.enabled)
        {
            CheckPlayerTransforms();

            for (int i = 0; i < trafficHidenObjects.Count; i++)
            {
                if (hidenObjectsInZone.Contains(trafficHidenObjects[i]))
                {
                    trafficHidenObjects[i].Hide();
                }
                else
                {
                    trafficHidenObjects[i].Show();
                }
            }

            yield return delay;
        }
    }

    private void CheckPlayerTransforms()
    {
        hidenObjectsInZone.Clear();

        for (int i = 0; i < playersTransforms.Count; i++)
        {
            if ((curActiveTransform.position - playersTransforms[i].position).magnitude < spawnRange)
            {
                // Shifting 1 by the layer index builds a mask that matches only colliders on that
                // one layer.
                overlappedColliders = Physics.OverlapSphere(playersTransforms[i].position, hidenRange, 1 << LayerMask.NameToLayer("TrafficObject"));
                if (overlappedColliders.Length > 0)
                {
                    for (int j = 0; j < overlappedColliders.Length; j++)
                    {
                        // Colliders may sit on child objects, so the component is looked up in the
                        // parents. The Contains check keeps a car with several colliders from
                        // being listed twice.
                        hidenObject = overlappedColliders[j].GetComponentInParent<TrafficHidenObject>();
                        if (hidenObject && !hidenObjectsInZone.Contains(hidenObject))
                        {
                            hidenObjectsInZone.Add(hidenObject);
                        }
                    }
                }
            }

        }
    }


}
