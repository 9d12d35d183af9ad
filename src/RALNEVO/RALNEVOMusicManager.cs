/*
 * Static helpers that fetch an audio clip by name from the resource cache and hand it to the audio
 * manager, either as a one-shot sound through Play or as background music through PlayBackground.
 */
using UnityEngine;
namespace RALNEVO
{
    /// <summary>
    /// 音效管理器
    /// </summary>
    public class RALNEVOMusicManager
    {
        /// <summary>
        /// 播放短音效
        /// </summary>
        /// <param name="name"></param>
        public static void PlaySound(string name)
        {
            AudioClip audio = Tools.HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);

            // A name with no cached clip plays nothing.
            if (audio != null)
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(audio);
        }

        /// <summary>
        /// 播放背景音乐
        /// </summary>
        /// <param name="name"></param>
        public static void PlayerBG(string name)
        {
            AudioClip audio = Tools.HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);
            if (audio != null)
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(audio);
        }
    }
}
