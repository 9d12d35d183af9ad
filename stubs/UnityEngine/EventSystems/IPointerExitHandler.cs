// Stand-in for the Unity engine: IPointerExitHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
