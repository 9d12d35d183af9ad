// Stand-in for the Unity engine: IPointerUpHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
