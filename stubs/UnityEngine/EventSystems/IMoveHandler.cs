// Stand-in for the Unity engine: IMoveHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IMoveHandler : IEventSystemHandler
    {
        void OnMove(AxisEventData eventData);
    }
}
