/*
 * Instantiates the cached GameUI prefab when this object wakes.
 */
using UnityEngine;
using Tools;

namespace WaterMargin
{
    public class GameStart : MonoBehaviour
    {

        void Awake()
        {
            GameObject obj = Instantiate(HNSingleton<ResourceCacheManager>.Instance.GetGameObject("GameUI"));
        }
    }
}
