// Stand-in for the Unity engine: ICancelHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface ICancelHandler : IEventSystemHandler
    {
        void OnCancel(BaseEventData eventData);
    }
}
