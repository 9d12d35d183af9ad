/*
 * Plays the shark-game clips through one lazily located component. Each method forwards to the
 * shared HNAudioManager with the clip assigned on this component. The background and wait clips go
 * through PlayBackground and the others through Play.
 */
using Tools;
using UnityEngine;

namespace VelveVia
{
    public class GoldSharkAudioManager : MonoBehaviour
    {
        private static GoldSharkAudioManager _instance;

        /// <summary>
        /// 场景里的那个; 没有时建一个 (没有音频片段, 播放时不出声)
        /// </summary>
        public static GoldSharkAudioManager instance
        {
            get
            {
                // Searches the scene only when nothing is cached, and builds a new object as a
                // last resort.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GoldSharkAudioManager>();
                    if (_instance == null)
                    {
                        _instance = new GameObject("GoldSharkAudioManager").AddComponent<GoldSharkAudioManager>();
                    }
                }
                return _instance;
            }
        }

        [SerializeField]
        private AudioClip backgroundAudioClip;
        [SerializeField]
        private AudioClip betAudioClip;
        [SerializeField]
        private AudioClip beginBetAudioClip;
        [SerializeField]
        private AudioClip waitAudioClip;
        [SerializeField]
        private AudioClip goOnAudioClip;

        public void Awake()
        {
            // Overwrites any cached instance, so the property returns the component that awoke
            // most recently.
            _instance = this;
        }

        public void PlayBackgroundAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(backgroundAudioClip);
        }

        public void PlayBetAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(betAudioClip);
        }

        public void PlayBeginBetAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(beginBetAudioClip);
        }

        public void PlayWaitAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(waitAudioClip);
        }

        public void PlayGoOnAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(goOnAudioClip);
        }

        public void StopAllMusic()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
        }
    }
}
