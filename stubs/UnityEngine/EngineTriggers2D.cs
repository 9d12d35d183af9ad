// Stand-in for the Unity engine: 2D trigger contacts. Each frame after FixedUpdate the live, enabled 2D
// colliders are tested pairwise (each as the circle it reaches in the x-y plane); where a trigger is in a
// pair, OnTriggerEnter2D(other) goes to the behaviours of both objects when they begin to overlap and
// OnTriggerExit2D(other) when they part.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<Collider2D> colliders2D = new List<Collider2D>();
        static readonly HashSet<(Collider2D, Collider2D)> touching2D = new HashSet<(Collider2D, Collider2D)>();

        static void Triggers2D()
        {
            colliders2D.RemoveAll(c => c.destroyed);
            List<Collider2D> live = colliders2D.FindAll(c => c.owner != null && c.owner.live && c.enabled && c.owner.activeInHierarchy && c.Reach > 0);
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
                    float reach = a.Reach * Mathf.Max(Mathf.Abs(sa.x), Mathf.Abs(sa.y)) + b.Reach * Mathf.Max(Mathf.Abs(sb.x), Mathf.Abs(sb.y));
                    float dx = pa.x - pb.x, dy = pa.y - pb.y;
                    bool overlap = dx * dx + dy * dy <= reach * reach;
                    if (overlap == touching2D.Contains((a, b))) continue;
                    if (overlap) touching2D.Add((a, b));
                    else touching2D.Remove((a, b));
                    string message = overlap ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                    SendTo(a.owner, message, b);
                    SendTo(b.owner, message, a);
                }
            touching2D.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
        }

        static void SendTo(GameObject go, string message, Collider2D other)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !mb.enabled) continue;
                System.Reflection.MethodInfo m = FindMethod(mb.GetType(), message, 1);
                if (m != null) Call(mb, m, new object[] { other });
            }
        }
    }
}
