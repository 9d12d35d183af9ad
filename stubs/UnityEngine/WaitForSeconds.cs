// Stand-in for the Unity engine: WaitForSeconds (scaled stand-in time).
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
