// Stand-in for the Unity engine: IPointerEnterHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
