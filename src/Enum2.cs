/*
 * Two values, Val_Biba at zero and Val_Boba at one.
 */
using UnityEngine;

public enum Enum2
{
    Val_Biba,
    Val_Boba
}
