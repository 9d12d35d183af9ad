// Stand-in for the Unity engine: AsyncOperation. Operations are ticked once a frame by Engine until done.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;

        public bool isDone { get { return done; } }
        public float progress { get { return progressValue; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed;

        internal AsyncOperation() { }

        internal void Begin() { Engine.operations.Add(this); }

        // Called once a frame until done.
        internal virtual void Tick() { Finish(); }

        internal void Finish()
        {
            if (done) return;
            done = true;
            progressValue = 1f;
            Action<AsyncOperation> handler = completed;
            if (handler != null) handler(this);
        }
    }
}
