// Stand-in for the Unity engine: TouchInputModule, holding its settings.
namespace UnityEngine.EventSystems
{
    public class TouchInputModule : PointerInputModule
    {
        public bool allowActivationOnStandalone { get; set; }
        public bool forceModuleActive { get; set; }
    }
}
