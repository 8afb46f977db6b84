/*
 * Three seeding modes: Normal, OneAtCell and Line, numbered zero to two.
 */
using UnityEngine;

public enum ObjectSeedingType
{
    Normal, OneAtCell, Line
}
