/*
 * Spawns a marker prefab above a field that is not yet purchased once the field finishes starting,
 * and hides it when the field is bought. Subclasses can change which field is watched, where the
 * centre is, and what happens to the new marker through DoMoreActions.
 */
using DG.Tweening;
using UnityEngine;
using Farming;
public class AddMarkToField : MonoBehaviour
{
    public GameObject markerPrefab;
    public float yPos = 110, scale = 25;
    public bool isNeedUse = true;

    protected Field field;
    protected GameObject markGO;

    protected virtual void Awake()
    {
        // With isNeedUse false no events are hooked, so this component never spawns a marker.
        if (isNeedUse)
        {
            field = GetComponent<Field>();
            field.OnEndStartMethod += AddMarker;
            field.OnBuyField += DeactivateMark;
        }
    }

    protected virtual void AddMarker()
    {
        if (!field.isPurchased)
            SpawnMark();
    }

    protected virtual void SpawnMark()
    {
        GameObject go = Instantiate(markerPrefab);

        Transform goT = go.transform;
        Vector3 fieldCenter = GetFieldCenter();
        // World position and scale are set before parenting, so yPos and scale are world units;
        // the field centre is then added in this transform's local space.
        goT.position = transform.position + Vector3.up * yPos;
        goT.localScale = Vector3.one * scale;
        goT.SetParent(transform);
        goT.localPosition += fieldCenter;
        markGO = go;

        DoMoreActions(go);

    }

    protected virtual Vector3 GetFieldCenter()
    {
        return field.GetFieldCenter();
    }

    protected void DeactivateMark()
    {
        if (markGO)
            markGO.SetActive(false);
    }

    protected virtual void DoMoreActions(GameObject markGO)
    {

    }
}
