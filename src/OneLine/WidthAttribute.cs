/*
 * Marks a field with a width that is fixed at construction and readable afterwards.
 */
using UnityEngine;

namespace OneLine
{
    public class WidthAttribute : PropertyAttribute
    {
        public WidthAttribute(float width)
        {
            Width = width;
        }

        public float Width { get; private set; }
    }
}
