/*
 * Holds a GameObject list; Set and Spawn each have plain and counted forms, plus a clear for each.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ILimitedObject
{
    List<GameObject> listObj { get; set; }
    void Set();
    void Set(int _count);
    void ClearSet();
    void Spawn();
    void Spawn(int _count);
    void ClearSpawn();
}
