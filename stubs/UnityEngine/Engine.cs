// Stand-in for the Unity engine: Engine, the one frame loop (lifecycle messages, coroutines, Invoke,
// end-of-frame Destroy) and the helpers the start and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
            public float repeatRate;
        }

        public static float Step = 1f / 30f;
        public static bool QuitRequested;

        static string dataFolder;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The data folder: env var GAMES_DATA, else <cwd>/data.
        public static string DataFolder
        {
            get
            {
                if (dataFolder == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAMES_DATA");
                    dataFolder = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : env;
                }
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        // The live root objects, in the order they were made.
        public static List<GameObject> Roots
        {
            get { return roots.FindAll(g => g.live && !g.destroyed); }
        }

        // Runs one frame.
        public static void Frame()
        {
            SceneManagement.SceneManager.RunPending();
            // Each frame advances Time by the fixed Step (1/30 s unless changed), however much
            // real time has passed; in Unity a frame's deltaTime follows the wall clock.
            Time.Advance(Step);
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
            // times in one frame to keep its fixed timestep.
            SendToStarted("FixedUpdate");
            Triggers2D();
            Triggers3D();
            ResumeCoroutines(2);
            SendToStarted("Update");
            TickOperations();
            RunInvokes();
            ResumeCoroutines(0);
            SendToStarted("LateUpdate");
            ResumeCoroutines(1);
            RunDestroys();
        }

        // Finds an object without creating one: the first segment names a root, else any live object.
        public static GameObject FindExisting(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Trim('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? "" : path.Substring(slash + 1);
            GameObject start = null;
            foreach (GameObject r in Roots)
                if (r.name == first) { start = r; break; }
            // This fallback also searches inactive objects, through LiveObjects(true), which
            // Unity's GameObject.Find never returns.
            if (start == null)
                foreach (GameObject g in LiveObjects(true))
                    if (g.name == first) { start = g; break; }
            if (start == null) return null;
            if (rest.Length == 0) return start;
            Transform t = start.transform.FindExisting(rest);
            return t != null ? t.gameObject : null;
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        // Ends every object and clears all state (tests).
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear();
            behaviours.Clear();
            operations.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            colliders2D.Clear();
            touching2D.Clear();
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
        }

        internal static IEnumerable<GameObject> LiveObjects(bool includeInactive)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Collect(r, includeInactive, result);
            return result;
        }

        static void Collect(GameObject go, bool includeInactive, List<GameObject> result)
        {
            if (!go.live || go.destroyed) return;
            if (!includeInactive && !go.activeInHierarchy) return;
            result.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Collect(c.gameObject, includeInactive, result);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m == null) return;
            object result = Call(mb, m, null);
            if (message == "Start" && result is IEnumerator routine && !mb.destroyed) StartCoroutine(mb, routine, null);
        }

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.onEnabled && !mb.destroyed) Send(mb, message);
        }

        static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started || !mb.onEnabled || mb.destroyed) continue;
                    mb.started = true;
                    again = true;
                    Send(mb, "Start");
                }
            }
        }

        // ---- activation ----

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.owner.live) return;
            behaviours.Add(mb);
            RefreshBehaviour(mb);
        }

        // Brings the behaviours of go and its children in line with their active/enabled state.
        internal static void Refresh(GameObject go)
        {
            if (!go.live || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.owner == null || !mb.owner.live) return;
            if (mb.owner.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.destroyed) return;
            bool active = mb.owner.activeInHierarchy;
            bool on = active && mb.enabled;
            if (on && !mb.onEnabled)
            {
                mb.onEnabled = true;
                Send(mb, "OnEnable");
            }
            else if (!on && mb.onEnabled)
            {
                mb.onEnabled = false;
                Send(mb, "OnDisable");
            }
            if (!active) StopCoroutines(mb, c => true);
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var item in destroyQueue.ToArray())
            {
                if (item.Value > Time.time) continue;
                destroyQueue.Remove(item);
                DestroyNow(item.Key);
            }
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component of a GameObject is not allowed.");
                return;
            }
            if (obj is Component c)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.onEnabled)
                {
                    mb.onEnabled = false;
                    Send(mb, "OnDisable");
                }
                if (mb != null && mb.awoken) Send(mb, "OnDestroy");
                if (c.owner != null) c.owner.components.Remove(c);
                c.destroyed = true;
                if (mb != null) StopCoroutines(mb, x => true);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            CollectAll(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.onEnabled && !mb.destroyed)
                    {
                        mb.onEnabled = false;
                        Send(mb, "OnDisable");
                    }
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
            Transform p = go.transform.parentTransform;
            if (p != null) p.children.Remove(go.transform);
            else roots.Remove(go);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                }
            }
        }

        static void CollectAll(GameObject go, List<GameObject> result)
        {
            if (go.destroyed) return;
            result.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) CollectAll(c.gameObject, result);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { owner = owner, methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return invokes.Exists(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.time > Time.time) continue;
                if (i.repeatRate > 0f) i.time += i.repeatRate;
                else invokes.Remove(i);
                MethodInfo m = FindMethod(i.owner.GetType(), i.methodName, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
                else Call(i.owner, m, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && !c.done && match(c)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                c.waitingOn = y;
                c.lastFrame = Time.frameCount;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other && other.done) continue;
                if (y is AsyncOperation op && op.isDone) continue;
                if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
                return;
            }
        }

        // phase 0: after Update; 1: end of frame; 2: after FixedUpdate.
        static void ResumeCoroutines(int phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed)
                {
                    c.done = true;
                    continue;
                }
                object w = c.waitingOn;
                bool ready;
                if (phase == 1) ready = w is WaitForEndOfFrame;
                else if (phase == 2) ready = w is WaitForFixedUpdate && c.lastFrame < Time.frameCount;
                else if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= c.resumeTime && c.lastFrame < Time.frameCount;
                else if (w is Coroutine other) ready = other.done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = c.lastFrame < Time.frameCount;
                if (ready) Advance(c);
            }
            // A routine waiting on one that just ended goes on in the same pass.
            Coroutine waiter;
            while ((waiter = coroutines.Find(c => !c.done && c.waitingOn is Coroutine other && other.done)) != null) Advance(waiter);
            coroutines.RemoveAll(c => c.done);
        }

        // ---- async operations ----

        static void TickOperations()
        {
            foreach (AsyncOperation op in operations.ToArray())
            {
                op.Tick();
                if (op.isDone) operations.Remove(op);
            }
        }
    }
}
