/*
 * Shares two sprite arrays through a static Instance, which stays null until this component's
 * Awake has run.
 */
using UnityEngine;

namespace VelveVia
{
    /// <summary>
    /// 本地图片: 排行名次和开奖历史的小动物
    /// </summary>
    public class LocalImageManager : MonoBehaviour
    {
        public static LocalImageManager Instance;

        public Sprite[] indexSprite;
        public Sprite[] animalSmall;

        void Awake()
        {
            Instance = this;
        }
    }
}
