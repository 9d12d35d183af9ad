/*
 * Plays this game's music and sound effects through the shared HNAudioManager, using clips
 * assigned in the inspector. Awake publishes the static instance, which the game's controls use to
 * reach these methods, and starts the background music. Each effect method calls
 * HNAudioManager.StopAllMusic and then passes its clip to Play with false as the second argument.
 */
using UnityEngine;
using HallEvent;
using EventHandleModel;
using UnityEngine.UI;
using Tools;
using UserInterface;


namespace GoldenDragon
{
    public class GoldenDragonAudioManager : MonoBehaviour 
	{
        /// <summary>
        /// Set to the most recently awakened instance; BottomUIControl and BigOrSmallControl call
        /// through it without a null check, so this object must have awoken before they play a
        /// sound.
        /// </summary>
        public static GoldenDragonAudioManager instance;
        [SerializeField] private AudioClip backgroundAudioClip;//背景音乐
        [SerializeField] private AudioClip winAudioClip;
        [SerializeField] private AudioClip loseAudioClip;
        [SerializeField] private AudioClip winTowAudioClip;
        [SerializeField] private AudioClip paodengAudioClip;
        [SerializeField] private AudioClip beginAudioClip;
        [SerializeField] private AudioClip stopAudioClip;
        [SerializeField] private AudioClip betAudioClip;
        [SerializeField] private AudioClip clickAudioClip;
        [SerializeField] private AudioClip bigWinAudioClip;
        [SerializeField] private AudioClip luckyAudioClip;

        public void Awake()
        {
            instance = this;
            PlayBackgroundAudio();
        }

        /// <summary>
		/// 播放背景音乐
		/// </summary>
		public void PlayBackgroundAudio()
        {
            // The background clip goes to PlayBackground rather than Play, so it takes a different
            // path from the effects below.
            HNAudioManager.Instance.PlayBackground(backgroundAudioClip);
        }
        /// <summary>
        /// 播放下注音效
        /// </summary>
        public void PlayBetAudio()
        {
            // Every effect method follows this two-call pattern; a new effect needs the same two
            // calls to behave like the others.
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(betAudioClip, false);
        }

       
        public void PlayWinAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(winAudioClip, false);

        }
        public void PlayLoseAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(loseAudioClip, false);

        }
        public void PlayBigOrSmallWinAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(winTowAudioClip, false);

        }
        public void PlayPaomaAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(paodengAudioClip, false);

        }
        public void PlayBeginAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(beginAudioClip, false);

        }
        public void PlayStopAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(stopAudioClip, false);
        }
        public void PlayClickAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(clickAudioClip, false);
        }
        public void PlayBigWinAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(bigWinAudioClip, false);
        }
        public void PlayLuckyAudio()
        {
            HNAudioManager.Instance.StopAllMusic();
            HNAudioManager.Instance.Play(luckyAudioClip, false);
        }
        /// <summary>
        /// Makes the same stop call as the effect methods but plays nothing afterward.
        /// </summary>
        public void StopAllMusic()
        {
            HNAudioManager.Instance.StopAllMusic();
        }
    }

}
