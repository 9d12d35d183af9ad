/*
 * Lazily created helper that measures signed angles and maps server positions to scene positions.
 */
using UnityEngine;

namespace EastSeaCatching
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

        /// <summary>
        /// dir1 与 dir2 的夹角(度), 偏向 dir3 一侧为负
        /// </summary>
        public float GetAngle(Vector3 dir1, Vector3 dir2, Vector3 dir3)
        {
            float dot1 = Vector3.Dot(dir1, dir3);
            float dot2 = Vector3.Dot(dir1, dir2);

            // Expects unit vectors: dir1 (1,0,0) and dir2 (0,1,0) give 90, and dir3 (1,0,0) turns
            // that into -90.
            dot2 = Mathf.Acos(dot2) * 180.0f / Mathf.PI;

            if (dot1 > 0) dot2 = -dot2;

            return dot2;
        }

        /// <summary>
        /// 服务器坐标(1400x900, y向下)转为场景坐标
        /// </summary>
        public Vector3 TransPos(Vector2 pos)
        {
            // Server (700, 0) on a 1920x1080 screen becomes pixel (960, 1080), the top centre; z
            // stays 0.
            pos.y = 900f - pos.y;
            pos.x = pos.x / 1400f * Screen.width;
            pos.y = pos.y / 900f * Screen.height;
            return FishGameUI.instance.sceneCamera.ScreenToWorldPoint(pos);
        }
    }
}
