// Stand-in for the Unity engine (UnityEngine): Random, plain .NET implementation.
using System;

namespace UnityEngine
{
    // Unity's generator: xorshift128 seeded as in Unity's native Rand, seeded randomly at startup.
    public static class Random
    {
        private static uint s_X, s_Y, s_Z, s_W;

        static Random() { Seed((uint)Guid.NewGuid().GetHashCode()); }

        private static void Seed(uint seed)
        {
            s_X = seed;
            s_Y = s_X * 1812433253u + 1u;
            s_Z = s_Y * 1812433253u + 1u;
            s_W = s_Z * 1812433253u + 1u;
        }

        private static uint Next()
        {
            uint t = s_X ^ (s_X << 11);
            s_X = s_Y; s_Y = s_Z; s_Z = s_W;
            return s_W = (s_W ^ (s_W >> 19)) ^ (t ^ (t >> 8));
        }

        // 0..1, both ends inclusive.
        public static float value { get { return (Next() & 0x007FFFFFu) * (1f / 8388607f); } }

        // min inclusive, max inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // min inclusive, max exclusive; returns min when max == min; for max < min, a value in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return (int)(minInclusive + (long)(Next() % (uint)((long)maxExclusive - minInclusive)));
            if (minInclusive > maxExclusive)
                return (int)(minInclusive - (long)(Next() % (uint)((long)minInclusive - maxExclusive)));
            return minInclusive;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float a = Range(0f, 2f * Mathf.PI);
                float r = (float)Math.Sqrt(1f - z * z);
                Vector3 onSphere = new Vector3(r * (float)Math.Cos(a), r * (float)Math.Sin(a), z);
                return onSphere * (float)Math.Pow(value, 1.0 / 3.0);
            }
        }
    }
}
