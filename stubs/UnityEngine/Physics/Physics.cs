// Stand-in for the Unity engine: Physics. There is no physics scene: a ray hits the nearest enabled
// box collider (BoxCollider.bounds) of an active object; nothing else collides.
namespace UnityEngine
{
    public class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float distance;
                if (box.enabled && Enter(box.bounds, ray, out distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * distance };
                }
            }
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }

        public static void IgnoreLayerCollision(int layer1, int layer2) { }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }

        // Where the ray enters the box (the slab test); a ray starting inside enters at 0.
        static bool Enter(Bounds bounds, Ray ray, out float distance)
        {
            float near = 0f, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                float min = bounds.min[axis], max = bounds.max[axis];
                if (Mathf.Abs(direction) < 1e-8f)
                {
                    if (origin < min || origin > max)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }
}
