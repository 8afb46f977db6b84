// Stand-in for the Unity engine (UnityEngine): LayerMask, plain .NET implementation.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        // Layer index -> name; Unity's builtin layers, more can be added by the host with SetLayerName.
        private static readonly string[] s_LayerNames = CreateBuiltinLayers();

        private static string[] CreateBuiltinLayers()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        /// <summary>
        /// Unity has no runtime call like this: its layer names come from the project's tag and
        /// layer settings.
        /// </summary>
        public static void SetLayerName(int index, string name)
        {
            if (index < 0 || index > 31) throw new ArgumentOutOfRangeException("index", "Layer index must be 0..31.");
            lock (s_LayerNames) s_LayerNames[index] = string.IsNullOrEmpty(name) ? null : name;
        }

        // Returns -1 for an unknown (or empty) name.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_LayerNames)
            {
                for (int i = 0; i < s_LayerNames.Length; i++)
                    if (s_LayerNames[i] == layerName) return i;
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new ArgumentNullException("layerNames");
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
