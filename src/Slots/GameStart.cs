/*
 * Instantiates the cached GameUI prefab and starts the background music clip set in the Inspector
 * when the scene wakes.
 */
using UnityEngine;
using Tools;
namespace Slots
{
    public class GameStart : MonoBehaviour
    {
        public AudioClip BGM;
        void Awake()
        {
            var s = Tools.HNSingleton<ResourceCacheManager>.Instance.GetGameObject("GameUI");
            GameObject prefab = (GameObject)Instantiate(s);
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(BGM);
        }

    }
}
