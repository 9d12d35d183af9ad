// Stand-in for the Unity engine: IPointerDownHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
