// Stand-in for the Unity engine: Physics. There is no physics scene, so a ray hits nothing.
namespace UnityEngine
{
    public class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }

        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }

        public static void IgnoreLayerCollision(int layer1, int layer2) { }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
    }
}
