/*
 * Builds the game's UI on start from a cached prefab and renames the instance so it carries the
 * plain prefab name instead of Unity's clone suffix.
 */
namespace XSHZ
{
    using System;
    using System.Runtime.CompilerServices;
    using Tools;
    using UnityEngine;

    public class GameStart : MonoBehaviour
    {
        private void Start()
        {
            GameObject original = HNSingleton<ResourceCacheManager>.Instance.GetGameObject("NewWaterMarginUI", 0);
            GameObject uiRoot = UnityEngine.Object.Instantiate<GameObject>(original);
            uiRoot.name = "NewWaterMarginUI";
        }

        private void Update()
        {
        }
    }
}
