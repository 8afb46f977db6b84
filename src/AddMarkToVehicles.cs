/*
 * Each time the VehicleDataController reports an added PlayerObject, spawns a marker prefab yPos
 * units above it at world scale, parents it to that object, and passes both to the DoMoreActions
 * hook.
 */
using DG.Tweening;
using UnityEngine;

public class AddMarkToVehicles : MonoBehaviour
{
    public GameObject markerPrefab;

    private VehicleDataController controller;
    public float yPos = 110, scale = 25;

    protected virtual void Awake()
    {
        controller = GetComponent<VehicleDataController>();

        controller.OnAddPlayerObject += AddMarker;
    }

    protected virtual void AddMarker(PlayerObject obj)
    {
        GameObject go = Instantiate(markerPrefab);
        Transform goT = go.transform;
        goT.position = obj.transform.position + Vector3.zero;
        goT.position += Vector3.up * yPos;
        goT.localScale = Vector3.one * scale;
        goT.SetParent(obj.transform);
        DoMoreActions(obj, go);
    }

    protected virtual void DoMoreActions(PlayerObject obj, GameObject markGO) { 
        
    }

}
