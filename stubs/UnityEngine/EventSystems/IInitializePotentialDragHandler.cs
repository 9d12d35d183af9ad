// Stand-in for the Unity engine: IInitializePotentialDragHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }
}
