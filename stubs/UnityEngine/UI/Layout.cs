// Stand-in for the Unity engine (UnityEngine.UI / EventSystems / Events): GridLayoutGroup, plain implementation.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing = Vector2.zero;
        public int constraintCount = 2;
    }
}
