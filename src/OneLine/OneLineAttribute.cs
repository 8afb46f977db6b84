/*
 * Marks a field with a property attribute carrying a settable LineHeader value.
 */
using UnityEngine;

namespace OneLine
{
    public class OneLineAttribute : PropertyAttribute
    {
        public LineHeader Header { get; set; }
    }
}
