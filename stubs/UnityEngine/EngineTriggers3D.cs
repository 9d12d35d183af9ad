// Stand-in for the Unity engine: 3D trigger contacts. Each frame after FixedUpdate the live, enabled
// 3D colliders of active objects are tested pairwise by their bounds; where a trigger is in a pair,
// OnTriggerEnter(other) goes to the behaviours of both objects when they begin to overlap and
// OnTriggerExit(other) when they part.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly HashSet<(Collider, Collider)> touching3D = new HashSet<(Collider, Collider)>();

        static void Triggers3D()
        {
            List<Collider> live = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled) live.Add(c);
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    Vector3 lo = Vector3.Max(ba.min, bb.min), hi = Vector3.Min(ba.max, bb.max);
                    bool overlap = lo.x <= hi.x && lo.y <= hi.y && lo.z <= hi.z;
                    if (overlap == touching3D.Contains((a, b))) continue;
                    if (overlap) touching3D.Add((a, b));
                    else touching3D.Remove((a, b));
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    SendTo(a.owner, message, b);
                    SendTo(b.owner, message, a);
                }
            touching3D.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
        }

        static void SendTo(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !mb.enabled) continue;
                System.Reflection.MethodInfo m = FindMethod(mb.GetType(), message, 1);
                if (m != null && m.GetParameters()[0].ParameterType.IsAssignableFrom(typeof(Collider))) Call(mb, m, new object[] { other });
            }
        }
    }
}
