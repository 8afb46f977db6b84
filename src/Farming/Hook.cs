/*
 * Marks a hook and exposes its anchor transform as hookAnchor.
 */
using UnityEngine;

namespace Farming
{
    public class Hook : MonoBehaviour
    {
        public Transform hookAnchor;
    }
}
