// Stand-in for the Unity engine (UnityEngine): Camera with Camera.main and a plain perspective ScreenPointToRay, plain implementation.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth = 1920, pixelHeight = 1080;
        public float[] layerCullDistances = new float[32];

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllGameObjects)
                {
                    if (go.tag != "MainCamera" || go.destroyed || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                        if (c is Camera cam && !cam.destroyed && cam.enabled) return cam;
                }
                return null;
            }
        }

        // The camera rendering right now: none, as nothing renders.
        public static Camera current => null;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float x = (2f * pos.x / pixelWidth - 1f) * tan * pixelWidth / pixelHeight, y = (2f * pos.y / pixelHeight - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }
}
