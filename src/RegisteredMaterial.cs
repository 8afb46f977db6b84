/*
 * Serializable pairing of a texture with a surface index number.
 */
using System;
using UnityEngine;

[Serializable]
public struct RegisteredMaterial
{
    public Texture texture;
    public int surfaceIndex;
}
