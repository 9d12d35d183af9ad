// Stand-in for the Unity engine: Collider2D, the base of the 2D collision shapes. It holds its settings;
// nothing collides, but triggers meet (Engine.Triggers2D).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Collider2D() { Engine.colliders2D.Add(this); }

        // How far the shape reaches from its centre (unscaled); 0 for a shape that meets nothing.
        internal virtual float Reach { get { return 0f; } }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
