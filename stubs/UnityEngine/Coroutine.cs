// Stand-in for the Unity engine: Coroutine, a running routine on the frame loop (stepped by Engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeTime;
        internal int lastFrame;
        internal bool done;

        internal Coroutine() { }
    }
}
