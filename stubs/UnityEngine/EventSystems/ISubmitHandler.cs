// Stand-in for the Unity engine: ISubmitHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }
}
