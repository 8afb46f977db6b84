// Stand-in for Unity Standard Assets CrossPlatformInput: reads the engine's input axes.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
    }

    public class Joystick : MonoBehaviour { }
}
