/*
 * Central store for this game's audio clips and digit sprites, reached through the static Instance
 * set in Awake. Each Play method hands one clip to the shared HNAudioManager. Most call
 * StopAllMusic first, but PlayBGM, PlayCoinAudio, PlayAwardAudio and PlayJewelsDropAudio play
 * their clip without that call. Destroy clears the static reference.
 */
using UnityEngine;
using Tools;

namespace JMGame
{
    public class LocalResourcesManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the most recent Awake, so if two instances exist the later one wins. It is null
        /// before any Awake and after Destroy.
        /// </summary>
        public static LocalResourcesManager Instance;

        /// <summary>
        /// These are public fields, so Unity serializes them and they can be set in the Inspector;
        /// nothing in this class loads them.
        /// </summary>
        public AudioClip AudioClipBGM;
        public AudioClip AudioClipButton;
        public AudioClip AudioClipCoin;
        public AudioClip AudioClipRemoveSmall;
        public AudioClip AudioClipRemoveMiddle;
        public AudioClip AudioClipRemoveBig;
        public AudioClip AudioClipShowRemove;
        public AudioClip AudioClipFall;
        public AudioClip AudioClipPaoPao;
        public AudioClip AudioClipAuto;
        public AudioClip AudioClipAward;

        public AudioClip AudioJewelsDrop;
        public AudioClip AudioSmallWin;
        public AudioClip AudioMiddleWin;
        public AudioClip AudioBigWin;
        public Sprite[] JewelsType;
        /// <summary>
        /// Indexed by a single decimal digit in ScoreItem.SetScore, so it needs entries 0 to 9.
        /// PopNumberSprite is indexed the same way by WinTypeView.SetScore.
        /// </summary>
        public Sprite[] NumberSprite;
        public Sprite[] PopNumberSprite;

        private void Awake()
        {
            Instance = this;
        }

        public void PlayBGM()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(AudioClipBGM);
        }

        /// <summary>
        /// Calls StopAllMusic before the click sound, so whatever that call halts ends on every
        /// button press.
        /// </summary>
        public void PlayButtonAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipButton, false, 0f);
        }

        public void PlayCoinAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipCoin, false, 0f);
        }

        public void PlayShowRemoveAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipShowRemove, false, 0f);
        }

        public void PlayRemoveSmallAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipRemoveSmall, false, 0f);
        }
        public void PlayRemoveMiddleAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipRemoveMiddle, false, 0f);
        }
        public void PlayRemoveBigAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipRemoveBig, false, 0f);
        }
        public void PlayFallAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipFall, false, 0f);
        }
        public void PlayPaopaoAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipPaoPao, false, 0f);
        }
        public void PlayAutoAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipAuto, false, 0f);
        }

        public void PlayAwardAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioClipAward, false, 0f);
        }
        public void PlayJewelsDropAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioJewelsDrop, false, 0f);
        }
        public void PlaySmallWinAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioSmallWin, false, 0f);
        }
        public void PlayMidlleWinAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioMiddleWin, false, 0f);
        }
        public void PlayBigWinAudio()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(AudioBigWin, false, 0f);
        }

        /// <summary>
        /// Only clears the static reference: the component and its GameObject stay, and later users
        /// of Instance get null.
        /// </summary>
        public void Destroy()
        {
            try
            {
                Instance = null;
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("Instace is null!");
            }
        }
    }
}
