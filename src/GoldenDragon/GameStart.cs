/*
 * Builds the game screen on Awake by instantiating the GameUI object taken from the shared
 * resource cache.
 */
using UnityEngine;
using Tools;
using GoldenDragon;

namespace GoldenDragon
{
    public class GameStart : MonoBehaviour
    {
        void Awake()
        {
            GameObject.Instantiate(HNSingleton<ResourceCacheManager>.Instance.GetGameObject("GameUI", 0));
        }

    }
}
