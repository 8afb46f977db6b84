/*
 * Prefab component for objects laid on a field; seedingType sets the spacing grid used when copies
 * are spawned.
 */
using UnityEngine;

public class FieldObject : MonoBehaviour
{
    public enum FieldObjectType
    {
        none,
        cutedGrass,
        bale
    }

    public FieldObject.FieldObjectType fieldObjectType;
    public ObjectSeedingType seedingType;
    public int maxPlantAtCell = 9;
}
