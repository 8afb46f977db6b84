/*
 * Finds the active CraftPlaces in the scene and calls Init on each, subscribing each one to its
 * storages' changes.
 */
using Farming;
using UnityEngine;

public class CraftController : Controller
{
    /// <summary>
    /// инициализация производственных ресурсов
    /// </summary>
    public void Init()
    {
        CraftPlace[] craftPlaces = GameObject.FindObjectsOfType<CraftPlace>();
        for (int i = 0; i < craftPlaces.Length; i++)
        {
            craftPlaces[i].Init();
        }
    }

}
