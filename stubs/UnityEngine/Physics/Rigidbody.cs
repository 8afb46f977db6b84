// Stand-in for the Unity engine (UnityEngine): Rigidbody and joints as plain fields (no dynamics), plain implementation.
using System;

namespace UnityEngine
{
    /// <summary>
    /// AddForce does nothing in this stub, unlike Unity, where it changes the body's velocity in
    /// the physics step.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public RigidbodyConstraints constraints;
        public bool freezeRotation;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 connectedAnchor;
    }

    public class HingeJoint : Joint { }
    public class FixedJoint : Joint { }
    public class ConfigurableJoint : Joint { }
}
