/*
 * Marks a scene object with a WorldObjectType value set in the inspector.
 */
using UnityEngine;

public class WorldMapMarkIcon : MonoBehaviour
{
    public WorldObjectType worldObjectType;
}
