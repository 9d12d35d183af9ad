// Stand-in for the Unity engine: CapsuleCollider, holding its capsule (direction 0, 1, 2: along the
// local x, y or z axis); its bounds hold the capsule as the transform turns and scales it.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        public override Bounds bounds
        {
            get
            {
                Vector3 half = new Vector3(radius, radius, radius);
                half[direction] = Mathf.Max(radius, height * 0.5f);
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int corner = 0; corner < 8; corner++)
                {
                    Vector3 local = center + new Vector3((corner & 1) == 0 ? -half.x : half.x, (corner & 2) == 0 ? -half.y : half.y, (corner & 4) == 0 ? -half.z : half.z);
                    b.Encapsulate(transform.TransformPoint(local));
                }
                return b;
            }
        }
    }
}
