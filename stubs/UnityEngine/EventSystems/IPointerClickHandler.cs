// Stand-in for the Unity engine: IPointerClickHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
