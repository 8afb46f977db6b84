/*
 * Spawns pooled traffic cars around a target transform that follows the player's current car, and
 * sends them back to the pool when they are far away. Every controllDelay seconds it tries to
 * place one car on a random spawn point in the ring between minSpawnRange and maxSpawnRange, if
 * that point is free of traffic, and releases any car beyond maxSpawnRange. A second coroutine
 * calls Following on each movable car once per frame. OnAddTrafficGO and OnRemoveTrafficGO report
 * each car as it comes and goes.
 */
using Farming;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TraffickController : Controller
{
    public float minSpawnRange = 60;
    public float maxSpawnRange = 100f;
    public float controllDelay = 0.5f;
    public int maxSpawnedCount = 5;

    public string[] traffickNames;
    public Transform target;
    public LayerMask spawnPointsLayer;
    private float minSpawnRangeSqr = 60 * 60;
    private float maxSpawnRangeSqr = 100 * 100;
    /// <summary>
    /// Always equals the number of entries in spawnedObjectTransforms: each spawn adds one and each
    /// removal takes one away.
    /// </summary>
    private int curSpawnedCount = 0;

    private List<Transform> spawnedObjectTransforms = new List<Transform>();

    public Action<List<Transform>> OnSpawnedObjectTransformListChange;
    //Для хайдера
    public Action<Transform> OnAddTrafficGO;
    public Action<Transform> OnRemoveTrafficGO;

    private List<TraffickCar> spawnedCars = new List<TraffickCar>();
    private List<Collider> tempPointColliders = new List<Collider>();
    private GameObject tempTraffickGO;
    private Transform tempTraffickTransform;
    private Transform spawnPoint;

    private void OnEnable()
    {
        MainController.instance.GetController<PlayerController>().OnChangeCurrentCar += OnChangePlayerTransform;      
    }

    private void OnDisable()
    {
        if (MainController.instance != null)
        {
            MainController.instance.GetController<PlayerController>().OnChangeCurrentCar -= OnChangePlayerTransform;
        }
    }

    private void OnChangePlayerTransform(Transform playerT)
    {
        target = playerT;
    }

    private void Start()
    {
        minSpawnRangeSqr = minSpawnRange * minSpawnRange;
        maxSpawnRangeSqr = maxSpawnRange * maxSpawnRange;

        StartCoroutine(cr_TraffickControll());
        StartCoroutine(cr_TraffickMove());
    }

    private IEnumerator cr_TraffickControll()
    {
        WaitForSeconds delay = new WaitForSeconds(controllDelay);
        while (this.enabled)
        {
            // At most one car is added per tick, so with a limit of 5 and a delay of 0.5 it takes
            // at least five ticks, about two seconds, to fill up.
            SpawnTraffickObject();
            RemoveDistancedObjects();
            yield return delay;
        }
    }

    private void SpawnTraffickObject()
    {
        if (curSpawnedCount >= maxSpawnedCount)
        {
            return;
        }
        
        spawnPoint = GetRandomSpawnPoint();
        if (!spawnPoint)
        {
            return;
        }

        if (!CheckIsEmptyPlace(spawnPoint))
        {
            return;
        }
        
        tempTraffickGO = GetRandomTraffickObject();
        tempTraffickTransform = tempTraffickGO.transform;
        OnAddTrafficGO?.Invoke(tempTraffickTransform);

        tempTraffickTransform.position = spawnPoint.position;
        // Points the car at the spawn waypoint's first successor. LookAt repeats the same turn one
        // second later.
        tempTraffickTransform.LookAt(spawnPoint.GetComponent<TraffickWaypoint>().possibleWaypoints[0].transform);

        StartCoroutine(LookAt(tempTraffickTransform, spawnPoint));

        spawnedObjectTransforms.Add(tempTraffickTransform);
        OnSpawnedObjectTransformListChange?.Invoke(spawnedObjectTransforms);

        // A pooled object may still carry a TraffickCar from an earlier use, so one is added only
        // when it is missing. A new one gets the spawn-point layer so it can search for waypoints.
        if (!tempTraffickGO.GetComponent<TraffickCar>()) 
        {
            tempTraffickGO.AddComponent<TraffickCar>().waypointsLayer = spawnPointsLayer;
        }

        // Added at the same index as its transform above. RemoveDistancedObjects relies on this to
        // remove both entries together.
        spawnedCars.Add(tempTraffickTransform.GetComponent<TraffickCar>());

        curSpawnedCount++;
    }

    private IEnumerator LookAt(Transform tempTraffickTransform, Transform spawnPoint)
    {
        yield return new WaitForSeconds(1);
        // Unity's null check skips the turn if the car object was destroyed during the one-second
        // wait.
        if (tempTraffickTransform)
        {
            tempTraffickTransform.LookAt(spawnPoint.GetComponent<TraffickWaypoint>().possibleWaypoints[0].transform);
        }
    }


    private Transform GetRandomSpawnPoint()
    {
        // The sphere finds every point up to maxSpawnRange, and the loop below drops those closer
        // than minSpawnRange, leaving a ring. With 60 and 100, a point 80 away stays and one 40
        // away is removed.
        tempPointColliders = Physics.OverlapSphere(target.position, maxSpawnRange, spawnPointsLayer.value).ToList();

        for (int i = tempPointColliders.Count - 1; i >= 0; i--)
        {
            if ((tempPointColliders[i].transform.position - target.position).sqrMagnitude < minSpawnRangeSqr)
            {
                tempPointColliders.RemoveAt(i);
            }
        }

        // Random.Range with int arguments leaves out the upper bound, so randomIndex is a valid index
        // whenever the list is not empty.
        int randomIndex = UnityEngine.Random.Range(0, tempPointColliders.Count);

        if (tempPointColliders.Count > 0)
        {
            return tempPointColliders[randomIndex].transform;
        }
        return null;
    }


    private bool CheckIsEmptyPlace(Transform point)
    {
        // The point counts as empty only if no traffic collider overlaps a 6 by 6 by 6 box (half
        // extents of 3) centred on it.
        return !Physics.CheckBox(point.position, Vector3.one * 3, Quaternion.identity, 1 << LayerMask.NameToLayer("TrafficObject"));
    }


    private GameObject GetRandomTraffickObject()
    {
        return ObjectPoolManager.Instance.Acquire(traffickNames[UnityEngine.Random.Range(0, traffickNames.Length)]);
    }


    private void RemoveDistancedObjects()
    {
        // Walks backwards so RemoveAt does not shift the entries still to be visited. The same
        // index is removed from both lists, which keeps them aligned.
        for (int i = spawnedObjectTransforms.Count - 1; i >= 0; i--)
        {
            if ((spawnedObjectTransforms[i].position - target.position).sqrMagnitude > maxSpawnRangeSqr)
            {
                OnRemoveTrafficGO?.Invoke(spawnedObjectTransforms[i]);

                ObjectPoolManager.Instance.Release(spawnedObjectTransforms[i].gameObject);
                spawnedObjectTransforms.RemoveAt(i);
                spawnedCars.RemoveAt(i);

                curSpawnedCount--;
                OnSpawnedObjectTransformListChange?.Invoke(spawnedObjectTransforms);
            }
        }
    }


    private IEnumerator cr_TraffickMove()
    {
        WaitForEndOfFrame endFrame = new WaitForEndOfFrame();

        while (this.enabled)
        {
            for (int i = 0; i < spawnedCars.Count; i++)
            {
                if (spawnedCars[i].canMove)
                {
                    spawnedCars[i].Following();
                }
            }

            yield return endFrame;
        }
    }
}
