/*
 * Shop data shared by items and vehicles: name, description, unlock rank, candidate images and
 * horse power. Each Weight sets a field's relative width in the OneLine inspector row.
 */
using OneLine;
using System.Collections.Generic;
using UnityEngine;

public class SomeObjectData : SimpleSomeObjectData
{
    [Weight(2f)]
    public string name;
    [Weight(2f)]
    public string description;
    [Weight(1f)]
    public int openOnRank = 0;
    [Weight(1f)]
    public List<Sprite> possibleImages;
    [Weight(1f)]
    public int horsePower = 0;
}
