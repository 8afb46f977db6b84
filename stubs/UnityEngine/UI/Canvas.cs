// Stand-in for the Unity engine (UnityEngine.UI / EventSystems / Events): Canvas and CanvasGroup, plain implementation.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
