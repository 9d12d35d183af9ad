/*
 * Plays this game's sound effects by fetching an AudioClip by name from the cached resources and
 * passing it to the shared HNAudioManager. Each method does one lookup and one Play call; only
 * PlayCompleteSound passes extra Play arguments.
 */
using UnityEngine;
using Tools;

namespace FourBeef
{
    //音效播放类
    public class FBTools_AudioPlayer : FBTools_SingletonMono<FBTools_AudioPlayer>
    {
        public FBTools_AudioPlayer()
        {

        }

        public void PlayNiuSound(int NiuNo, bool isMan)
        {
            // The clip name is built from the number and the voice: NiuNo 7 with isMan true asks
            // for "niu7_nan", false asks for "niu7_nv". NiuNo is not range-checked.
            string SoundName = isMan ? ("niu" + NiuNo + "_nan") : ("niu" + NiuNo + "_nv");
            AudioClip Clip = HNSingleton<ResourceCacheManager>.Instance.GetAudio(SoundName);
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Clip);
        }

        public void PlayGoldSound()
        {
            AudioClip Clip = HNSingleton<ResourceCacheManager>.Instance.GetAudio("gold");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Clip);
        }

        public void PlayCardSound()
        {
            AudioClip Clip = HNSingleton<ResourceCacheManager>.Instance.GetAudio("card");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Clip);
        }

        public void PlayZhuangSound()
        {
            AudioClip Clip = HNSingleton<ResourceCacheManager>.Instance.GetAudio("zhuang");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Clip);
        }

        public void PlayTimeCountSound()
        {
            AudioClip Clip = HNSingleton<ResourceCacheManager>.Instance.GetAudio("time");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Clip);
        }

        public void PlayCompleteSound()
        {
            AudioClip Clip = HNSingleton<ResourceCacheManager>.Instance.GetAudio("complete");
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Clip, false, 1);

        }
    }
}
