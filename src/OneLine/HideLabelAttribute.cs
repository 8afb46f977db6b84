/*
 * Marks a field with a property attribute that carries no data.
 */
using UnityEngine;

namespace OneLine
{
    public class HideLabelAttribute : PropertyAttribute
    {
    }
}
