// Stand-in for the Unity engine: StandaloneInputModule, holding its settings.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Settings only: it reads no input and sends no events.
    /// </summary>
    public class StandaloneInputModule : PointerInputModule
    {
        public bool forceModuleActive { get; set; }
        public string horizontalAxis { get; set; } = "Horizontal";
        public string verticalAxis { get; set; } = "Vertical";
        public string submitButton { get; set; } = "Submit";
        public string cancelButton { get; set; } = "Cancel";
        public float inputActionsPerSecond { get; set; } = 10;
        public float repeatDelay { get; set; } = 0.5f;
    }
}
