// Stand-in for the Unity engine: Collider2D, the base of the 2D collision shapes. It holds its settings;
// nothing collides.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
