// Stand-in for the Unity engine: IEventSystemHandler, a handler the event system delivers to.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
