/*
 * Keeps named pools of inactive copies of prefabs under this object. Awake indexes the serialized
 * pools and fills each one with initialCount objects. Acquire hands out a free object, or makes a
 * new one, and activates it. Release deactivates an object and returns it to its pool's free list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager : MonoBehaviour
{
    [Serializable]
    public class Pool
    {
        public string name;
        public GameObject prefab;
        public int initialCount;
    }

    /// <summary>
    /// Set in Awake, so the pool that wakes last is the one held here.
    /// </summary>
    public static ObjectPoolManager Instance { get; private set; }

    [SerializeField]
    private List<Pool> pools = new List<Pool>();

    private readonly Dictionary<string, Pool> poolsByName = new Dictionary<string, Pool>();
    private readonly Dictionary<string, List<GameObject>> freeObjects = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Records which pool made each object; Release uses this to find the right free list.
    /// </summary>
    private readonly Dictionary<GameObject, string> poolOfObject = new Dictionary<GameObject, string>();

    private void Awake()
    {
        Instance = this;

        foreach (Pool pool in pools)
        {
            poolsByName[pool.name] = pool;
            freeObjects[pool.name] = new List<GameObject>();

            for (int i = 0; i < pool.initialCount; i++)
            {
                // Each initial object goes through Create and then Release, so it starts inactive
                // and already on the free list.
                Release(Create(pool));
            }
        }
    }

    public GameObject Acquire(string pool)
    {
        List<GameObject> free;
        if (!freeObjects.TryGetValue(pool, out free))
        {
            Debug.LogError("ObjectPoolManager: no pool named " + pool);
            return null;
        }

        // Objects are taken from the end of the list, so the last one released is reused first.
        // Entries destroyed in the meantime compare equal to null and are dropped.
        while (free.Count > 0)
        {
            GameObject pooled = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);

            if (pooled != null)
            {
                pooled.SetActive(true);
                return pooled;
            }

            poolOfObject.Remove(pooled);
        }

        // With no free object left, a new one is made. It joins the free list only when it is
        // released.
        GameObject created = Create(poolsByName[pool]);
        created.SetActive(true);
        return created;
    }

    public void Release(GameObject pooledObject)
    {
        pooledObject.SetActive(false);

        string pool;
        // An object that came from no pool is only deactivated, and an object already on the free
        // list is not added twice.
        if (poolOfObject.TryGetValue(pooledObject, out pool) && !freeObjects[pool].Contains(pooledObject))
        {
            freeObjects[pool].Add(pooledObject);
        }
    }

    private GameObject Create(Pool pool)
    {
        GameObject created = Instantiate(pool.prefab, transform);
        poolOfObject[created] = pool.name;
        return created;
    }
}
