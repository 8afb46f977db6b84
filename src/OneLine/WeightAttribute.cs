/*
 * Marks a field with a weight that is fixed at construction and readable afterwards.
 */
using UnityEngine;

namespace OneLine
{
    public class WeightAttribute : PropertyAttribute
    {
        public WeightAttribute(float weight)
        {
            Weight = weight;
        }

        public float Weight { get; private set; }
    }
}
