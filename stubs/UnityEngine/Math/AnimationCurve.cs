// Stand-in for the Unity engine (UnityEngine): AnimationCurve and Keyframe, plain .NET implementation.
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent;
        }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
        public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
    }

    // Wrap modes are Unity's default (clamp): before the first key / after the last key the end value holds.
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve() { m_Keys = new Keyframe[0]; }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set { m_Keys = value == null ? new Keyframe[0] : value.OrderBy(k => k.time).ToArray(); } // stable sort by time
        }

        public int length { get { return m_Keys.Length; } }

        /// <summary>
        /// Each segment is a plain Hermite cubic, and this stub's Keyframe carries no weights, so
        /// the result agrees with Unity only for unweighted keys.
        /// </summary>
        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0f;
            if (n == 1 || time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;

            // Last key whose time is <= the evaluated time.
            int lo = 0, hi = n - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) >> 1;
                if (m_Keys[mid].time <= time) lo = mid; else hi = mid;
            }
            Keyframe lhs = m_Keys[lo], rhs = m_Keys[lo + 1];

            float dx = rhs.time - lhs.time;
            float t = dx != 0f ? (time - lhs.time) / dx : 0f;
            float m1 = lhs.outTangent * dx;
            float m2 = rhs.inTangent * dx;
            // Infinite tangent means a stepped (constant) segment.
            if (float.IsInfinity(m1) || float.IsNaN(m1) || float.IsInfinity(m2) || float.IsNaN(m2)) return lhs.value;

            // Cubic Hermite basis.
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * lhs.value + h10 * m1 + h11 * m2 + h01 * rhs.value;
        }
    }
}
