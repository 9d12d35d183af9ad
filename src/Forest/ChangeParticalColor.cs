/*
 * Holds two texture arrays. OveredChange tells every ParticalManager on this object and its active
 * children to switch to one colour, and Awake publishes the latest instance through Instance.
 */
using UnityEngine;

namespace Forest
{
    /// <summary>
    /// 粒子贴图: 按颜色(红 黄 绿)取 normal/specal 贴图
    /// </summary>
    public class ChangeParticalColor : MonoBehaviour
    {
        public static ChangeParticalColor Instance;

        public Texture[] normal;
        public Texture[] specal;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 转盘停下后把粒子换成开出的颜色
        /// </summary>
        public void OveredChange(ColorType ct)
        {
            foreach (ParticalManager pm in GetComponentsInChildren<ParticalManager>())
            {
                pm.ChangeColor(ct);
            }
        }
    }
}
