// Stand-in for the Unity engine: IUpdateSelectedHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IUpdateSelectedHandler : IEventSystemHandler
    {
        void OnUpdateSelected(BaseEventData eventData);
    }
}
