// Stand-in for the Unity engine (UnityEngine): Collider, BoxCollider, SphereCollider and MeshCollider as axis-aligned boxes and spheres from their transform, plain implementation.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();

        // World shape: center c, half extents e of the axis-aligned box around it; r >= 0 for a sphere.
        internal virtual void GetWorldShape(out Vector3 c, out Vector3 e, out float r) { BoxShape(Vector3.zero, Vector3.one, out c, out e); r = -1f; }

        /// <summary>
        /// A rotated box becomes the axis-aligned box around it, so queries see more volume than
        /// Unity's oriented box: a unit cube turned 45 degrees about y gets half extents of about
        /// 0.71 in x and z, not 0.5.
        /// </summary>
        internal void BoxShape(Vector3 center, Vector3 size, out Vector3 c, out Vector3 e)
        {
            Transform t = transform;
            c = t.TransformPoint(center);
            Vector3 s = t.lossyScale;
            float hx = Math.Abs(size.x * s.x) * 0.5f, hy = Math.Abs(size.y * s.y) * 0.5f, hz = Math.Abs(size.z * s.z) * 0.5f;
            Quaternion q = t.rotation;
            Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
            e = new Vector3(Math.Abs(ax.x) * hx + Math.Abs(ay.x) * hy + Math.Abs(az.x) * hz,
                            Math.Abs(ax.y) * hx + Math.Abs(ay.y) * hy + Math.Abs(az.y) * hz,
                            Math.Abs(ax.z) * hx + Math.Abs(ay.z) * hy + Math.Abs(az.z) * hz);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void GetWorldShape(out Vector3 c, out Vector3 e, out float r) { BoxShape(center, size, out c, out e); r = -1f; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void GetWorldShape(out Vector3 c, out Vector3 e, out float r)
        {
            Transform t = transform;
            c = t.TransformPoint(center);
            Vector3 s = t.lossyScale;
            r = Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            e = new Vector3(r, r, r);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override void GetWorldShape(out Vector3 c, out Vector3 e, out float r)
        {
            if (sharedMesh != null) BoxShape(sharedMesh.bounds.center, sharedMesh.bounds.size, out c, out e);
            else BoxShape(Vector3.zero, Vector3.one, out c, out e);
            r = -1f;
        }
    }
}
