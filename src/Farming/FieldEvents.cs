/*
 * Static delegates for cell touches; FieldRayCaster raises CellWasTuched with the hit cell, the
 * absolute hit offset, itself and a seed plant or null.
 */
using System;
using UnityEngine;


namespace Farming
{
    public class FieldEvents : MonoBehaviour
    {
        public static Action<FieldCell, Vector3, FieldRayCaster, Plant> CellWasTuched;
        public static Action<FieldCell> CellWasUnTuched;
    }
}
