// Plain stand-in for the Unity engine: pointer drag events (only what the game calls).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>How far the pointer moved since the last event, in pixels.</summary>
        public Vector2 delta;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
