// Stand-in for the Unity engine: Engine.AddPersistentListener, how the start puts in a listener that a
// scene sets in the inspector (kept with the event and copied by Instantiate, unlike AddListener's).
using UnityEngine.Events;

namespace UnityEngine
{
    public static partial class Engine
    {
        // argument: the one argument the inspector may set for the call (null: none).
        public static void AddPersistentListener(UnityEventBase unityEvent, Object target, string methodName, object argument = null)
        {
            unityEvent.AddPersistentCall(target, methodName, argument);
        }
    }
}
