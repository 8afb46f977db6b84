// Stand-in for the Unity engine (UnityEngine): Input with axes, mouse and touches that the host sets, plain implementation.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];
        static bool mouseHeld;
        static int mouseDownFrame = -1;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Length;

        // Host side: the state seen from the next frame on.
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetMouse(Vector3 position, bool leftButton)
        {
            mousePosition = position;
            if (leftButton && !mouseHeld) mouseDownFrame = Time.frameCount + 1;
            mouseHeld = leftButton;
        }
        public static void SetTouches(params Touch[] current) => touches = current ?? new Touch[0];
        internal static void Reset()
        {
            axes.Clear();
            SetTouches();
            SetMouse(Vector3.zero, false);
        }

        /// <summary>
        /// Unset axes give 0; Unity throws for an axis its input settings don't define.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// Only button 0 is tracked; Unity also reports 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && Time.frameCount == mouseDownFrame;
        public static Touch GetTouch(int index) => touches[index];
    }
}
