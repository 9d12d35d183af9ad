// Stand-in for the Unity engine: IDeselectHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }
}
