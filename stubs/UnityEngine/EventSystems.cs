// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces, the event data and EventTrigger. No input module raises them by itself.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class BaseEventData
    {
        /// <summary>host: Unity builds event data from its EventSystem, which this stand-in does not have.</summary>
        public BaseEventData() { }
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>host: event data for a pointer at a screen point.</summary>
        public PointerEventData() { }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    /// <summary>Receives the pointer events of its object; subclasses override the ones they want.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        protected EventTrigger() { }

        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }
}
