// Stand-in for the Unity engine: IDragHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
