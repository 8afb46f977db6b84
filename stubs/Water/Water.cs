// Stand-in for Unity Standard Assets Water: reflection and water shading have nothing to draw.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class PlanarReflection : MonoBehaviour
    {
        public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
    }

    public class WaterBase : MonoBehaviour
    {
        public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
    }
}
