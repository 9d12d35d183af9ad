// Stand-in for the Unity engine: IEndDragHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
