#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Footsteps {

    /// <summary>
    /// An enum which stores the method of footstep triggering.
    /// </summary>
    public enum TriggeredBy {
        /// <summary>
        /// Plays footsteps based on detected collision.
        /// </summary>
        COLLISION_DETECTION,
        /// <summary>
        /// Plays footsteps based on how far the player has moved.
        /// </summary>
        TRAVELED_DISTANCE
    }
}
