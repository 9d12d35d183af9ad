// Stand-in for the Unity engine: WaitForFixedUpdate (resumes after FixedUpdate of the next frame).
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
