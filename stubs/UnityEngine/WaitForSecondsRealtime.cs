// Stand-in for the Unity engine: WaitForSecondsRealtime (unscaled stand-in time).
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float waitUntil = -1f;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f) waitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < waitUntil) return true;
                waitUntil = -1f;
                return false;
            }
        }
    }
}
