// Stand-in for the Unity engine: RuntimeAnimatorController, the state machine an Animator runs (an asset).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
