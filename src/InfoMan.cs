/*
 * A serializable pairing of an InfoManType with the sprite shown for it.
 */
using UnityEngine;

[System.Serializable]
public class InfoMan
{
    public InfoManType type;
    public Sprite sprite;
}
