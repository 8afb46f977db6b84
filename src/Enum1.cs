/*
 * Five values, Val1 through Val5, with implicit numbers zero to four.
 */
using UnityEngine;

public enum Enum1
{
    Val1,
    Val2,
    Val3,
    Val4,
    Val5
}
