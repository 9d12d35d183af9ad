// Stand-in for the Unity engine: ScriptableObject, the base of data assets that live outside scenes.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
