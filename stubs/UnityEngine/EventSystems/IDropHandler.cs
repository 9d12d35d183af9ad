// Stand-in for the Unity engine: IDropHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
