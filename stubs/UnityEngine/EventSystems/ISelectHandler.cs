// Stand-in for the Unity engine: ISelectHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
