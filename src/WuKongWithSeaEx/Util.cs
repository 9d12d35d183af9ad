/*
 * A lazily created singleton with two helpers: one gives a signed angle between directions, the
 * other turns 1400x900 coordinates with y pointing down into a world point through the scene
 * camera.
 */
using UnityEngine;

namespace WuKongWithSeaEx
{
    public class Util
    {
        static Util _instance;
        public static Util instance
        {
            get
            {
                if (_instance == null) _instance = new Util();
                return _instance;
            }
        }

        public float GetAngle(Vector3 dir1, Vector3 dir2, Vector3 dir3)
        {
            float dot1 = Vector3.Dot(dir1, dir3);
            float dot2 = Vector3.Dot(dir1, dir2);

            // Acos gives degrees only for a unit-length dot. For example, a dot of 0 gives 90,
            // which becomes -90 when dir1 points along dir3.
            dot2 = Mathf.Acos(dot2) * 180.0f / Mathf.PI;

            if (dot1 > 0) dot2 = -dot2;

            return dot2;
        }

        public Vector3 TransPos(Vector2 pos)
        {
            //FlashClient---->　Unity
            pos.y = 900f - pos.y;
            // For example, (700, 900) flips to y 0 and, on a 1920x1080 screen, maps to (960, 0).
            pos.x = pos.x / 1400f * Screen.width;
            pos.y = pos.y / 900f * Screen.height;
            return FishGameUI.instance.sceneCamera.ScreenToWorldPoint(pos);
        }
    }
}
