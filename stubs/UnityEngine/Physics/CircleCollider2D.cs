// Stand-in for the Unity engine: CircleCollider2D, a circle of radius around the object (2D trigger contacts, Engine.Triggers2D).
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float Reach { get { return radius; } }
    }
}
