// Stand-in for the Unity engine: IBeginDragHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
