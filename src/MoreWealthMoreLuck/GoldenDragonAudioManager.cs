/*
 * Plays this game's clips through the shared HNAudioManager. The clips are set in the Inspector,
 * and Awake stores the component in the static instance field and starts the background track.
 * Each effect method makes the same two calls: StopAllMusic on HNAudioManager, then Play with one
 * clip. PlayBackgroundAudio alone uses PlayBackground and skips the stop.
 */
using Tools;
using UnityEngine;
namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 金龙声音管理
    /// </summary>
    public class GoldenDragonAudioManager : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Public and static, so any script can reach the component. It is null until an Awake
        /// runs, and if several of these components exist, it holds the one that woke last.
        /// </summary>
        public static GoldenDragonAudioManager instance;

        /// <summary>
        /// The clips are private but serialized, so they are assigned in the Unity Inspector, not
        /// from code.
        /// </summary>
        [SerializeField]
        private AudioClip backgroundAudioClip;
        [SerializeField]
        private AudioClip winAudioClip;
        [SerializeField]
        private AudioClip loseAudioClip;
        [SerializeField]
        private AudioClip winTowAudioClip;
        [SerializeField]
        private AudioClip paodengAudioClip;
        [SerializeField]
        private AudioClip beginAudioClip;
        [SerializeField]
        private AudioClip stopAudioClip;
        [SerializeField]
        private AudioClip betAudioClip;
        [SerializeField]
        private AudioClip clickAudioClip;
        [SerializeField]
        private AudioClip bigWinAudioClip;
        [SerializeField]
        private AudioClip luckyAudioClip;
        // Use this for initialization
        public void Awake()
        {
            instance = this;
            // The background track starts as soon as the component wakes, before any Start method
            // runs.
            PlayBackgroundAudio();
        }

        /// <summary>
        /// 播放背景音乐
        /// </summary>
        public void PlayBackgroundAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(backgroundAudioClip);
        }
        /// <summary>
        /// 播放下注音乐
        /// </summary>
        public void PlayBetAudio()
        {
            // StopAllMusic runs before Play, so the new clip starts alone; each effect method
            // below uses the same order.
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(betAudioClip);
        }
        /// <summary>
        /// 播放赢得音乐
        /// </summary>
        public void PlayWinAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(winAudioClip);
        }
        /// <summary>
        /// 播放大小赢得音乐
        /// </summary>
        public void PlayBigOrSmallWinAudio()
        {
            // Uses winTowAudioClip, not winAudioClip, so a big-or-small win sounds different from
            // an ordinary win.
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(winTowAudioClip);
        }
        /// <summary>
        /// 播放开始
        /// </summary>
        public void PlayBeginAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(beginAudioClip);
        }
        /// <summary>
        /// 播放停止
        /// </summary>
        public void PlayStopAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(stopAudioClip);
        }
        /// <summary>
        /// 播放点击声音
        /// </summary>
        public void PlayClickAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(clickAudioClip);
        }

        /// <summary>
        /// 播放大赢
        /// </summary>
        public void PlayBigWinAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(bigWinAudioClip);
        }
        /// <summary>
        /// 播放幸运一击声音
        /// </summary>
        public void PlayLuckyAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(luckyAudioClip);
        }
        /// <summary>
        /// 停止所有音乐
        /// </summary>
        public void StopAllMusic()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
        }
    }
}
