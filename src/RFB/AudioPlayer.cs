/*
 * Static helpers that look up an audio clip by name in the resource cache and hand it to the audio
 * manager, either as a one-shot sound or as the background track.
 */
using Tools;
using UnityEngine;

namespace RFB
{
    /// <summary>
    /// 背景音乐和音效控制类
    /// </summary>
    public class AudioPlayer
    {
        public AudioPlayer()
        {

        }
        public static void PlaySound(string name)
        {
            var sound = HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);
            // A name with no cached clip is skipped without any log or error.
            if (sound != null)
                HNBehaviourSingleton<HNAudioManager>.Instance.Play(sound);
        }
        public static void PlayerBG(string name)
        {
            var sound = HNSingleton<ResourceCacheManager>.Instance.GetAudio(name);
            if (sound != null)
                HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(sound);
        }
    }
}
