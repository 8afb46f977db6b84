// Stand-in for the Unity engine (UnityEngine.UI / EventSystems / Events): UIBehaviour, EventSystem, event data and handler interfaces, plain implementation.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        public static EventSystem current { get { return s_Systems.Count > 0 ? s_Systems[0] : null; } }
        protected virtual void OnEnable() { s_Systems.Add(this); }
        protected virtual void OnDisable() { s_Systems.Remove(this); }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub, while Unity keeps it for the data's
        /// selection and input module.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
