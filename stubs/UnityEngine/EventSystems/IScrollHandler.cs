// Stand-in for the Unity engine: IScrollHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData eventData);
    }
}
