// Stand-in for the Unity engine: BoxCollider2D, a box of size around the object (tested for 2D trigger
// contacts as the circle through its corners, Engine.Triggers2D).
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override float Reach { get { return Mathf.Sqrt(size.x * size.x + size.y * size.y) / 2f; } }
    }
}
