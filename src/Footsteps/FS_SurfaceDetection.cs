using System;
using System.Reflection;
using UnityEngine;

namespace Footsteps {
    using BindingFlags = System.Reflection.BindingFlags;

    /// <summary>
    /// Specifies the type of controller.
    /// </summary>
    public enum ControllerType {
        RIGIDBODY,
        CHARACTER_CONTROLLER
    }
}

/// <summary>
/// Each surface has a footstep sound or sounds.
/// </summary>
[Serializable]
public struct SurfaceDefinition {
    public string name;
    public AudioClip[] footsteps;
}
