/*
 * Ties the marker to the first field of a FieldGroup: it spawns when that field finishes starting
 * unpurchased, hides when that field is bought, and is centred on the whole group.
 */
using DG.Tweening;
using UnityEngine;

public class AddMarkToFieldGroup : AddMarkToField
{
    private FieldGroup fieldGroup;

    protected override void Awake()
    {
        if (isNeedUse)
        {
            fieldGroup = GetComponent<FieldGroup>();
            fieldGroup.fields[0].OnEndStartMethod += AddMarker;
            fieldGroup.fields[0].OnBuyField += DeactivateMark;
        }
    }

    protected override void AddMarker()
    {
        if (!fieldGroup.fields[0].isPurchased)
            SpawnMark();
    }

    protected override Vector3 GetFieldCenter()
    {
        return fieldGroup.GetFieldCenter();
    }
}
