// Stand-in for the Unity engine: RaycastHit, what a physics ray hit (nothing is ever hit in the stand-in).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
