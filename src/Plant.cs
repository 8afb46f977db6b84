/*
 * Field object that grows, adding the crop type used for library lookups and seed matching, and
 * the growth speed passed to ChangeMeshUV when plants are spawned.
 */
using Farming;
using UnityEngine;

public class Plant : FieldObject
{
    public enum PlantType
    {
        noone,
        wheat,
        sunflowers,
        corn,
        potatoHaulm,
        beetrootHaulm,
        fruits,
        redGrapes,
        greenGrapes,
        grass
    }

    public float growingSpeed;
    public PlantType type;
}
