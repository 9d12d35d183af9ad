/*
 * Holds the game's inspector-assigned sprites and audio clips and offers one-call wrappers that
 * pass those clips to the shared HNAudioManager. Awake stores the component in the static Instance
 * field, and the panels reach these assets through it, so any call made before this Awake has run
 * finds Instance null. Background tracks go through PlayBackground. Effects go through Play with
 * false as the second argument. The scatter and win variants first stop all music before playing
 * their clip.
 */
using Tools;
using UnityEngine;
namespace FiveBlessing
{
    //本地资源放置
    public class FiveBlessingLocalResourcese : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; if more than one of these components wakes, the last one to run Awake
        /// is the one kept.
        /// </summary>
        public static FiveBlessingLocalResourcese Instance;
        public Sprite[] FiveBlessingSprites;//展示用的图标;
        public Sprite[] NumberSprites;
        public Sprite[] ColorNumber;
        /// <summary>
        /// FuTypeChoosePanel.ChangeDefaultSprite reads indexes 0 to 4 (purple, pink, blue, green,
        /// yellow), so this array needs at least five sprites.
        /// </summary>
        public Sprite[] Fuzi;
        public AudioClip BGM1, BGM2, BGM3, ButtonClip, LineClip, Fishclip, LionClip, PhonixClip, FuClip,
            ScatterClip1, ScatterClip2, ScatterClip3, Win1, Win2, Win3, Win4, JackPot, StartClip, Stop,
            CaiJin, FreeTotal, FreeTime;

        void Awake()
        {
            Instance = this;
        }

        //播放背景音乐
        public void PlayBGM1()
        {
            // FiveBlessingPanel plays BGM3 when the choice panel opens and BGM2 after the
            // free-game animation finishes.
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(BGM1);
        }
        public void PlayBGM2()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(BGM2);
        }

        public void PlayBGM3()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(BGM3);
        }
        public void PlayScatter(int type)
        {
            // Types 0, 1 and 2 map to ScatterClip1, ScatterClip2 and ScatterClip3; any other value
            // does nothing at all, not even stopping the music.
            switch (type)
            {
                case 0:
                    HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
                    HNBehaviourSingleton<HNAudioManager>.Instance.Play(ScatterClip1, false);
                    break;
                case 1:
                    HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
                    HNBehaviourSingleton<HNAudioManager>.Instance.Play(ScatterClip2, false);
                    break;
                case 2:
                    HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
                    HNBehaviourSingleton<HNAudioManager>.Instance.Play(ScatterClip3, false);
                    break;
            }
        }
        public void PlayButton()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(ButtonClip, false);
        }
        public void PlayStop()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Stop, false);
        }
        public void PlayFish()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(Fishclip, false);
        }
        public void PlayLion()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(LionClip, false);
        }
        public void PlayPheonix()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(PhonixClip, false);
        }
        public void PlayWild()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(FuClip, false);
        }
        public void PlayLine()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(LineClip, false);
        }
        public void PlayWin(int type)
        {
            // Music is stopped before the switch here, so a type outside 0 to 3 still silences the
            // music but plays no win clip.
            HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            switch (type)
            {
                case 0:
                    HNBehaviourSingleton<HNAudioManager>.Instance.Play(Win1, false);
                    break;
                case 1:
                    HNBehaviourSingleton<HNAudioManager>.Instance.Play(Win2, false);
                    break;
                case 2:
                    HNBehaviourSingleton<HNAudioManager>.Instance.Play(Win3, false);
                    break;
                case 3:
                    HNBehaviourSingleton<HNAudioManager>.Instance.Play(Win4, false);
                    break;
            }
        }
        public void PlayPond()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(CaiJin, false);
        }
        public void PlayFreeTime()
        {
            // Called by FiveBlessingPanel.ChoosedAniamtion when the chosen Fu animation starts.
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(FreeTime, false);
        }
        public void PlayFreeTotal()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(FreeTotal, false);
        }
        public void PlayJackPot()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(JackPot, false);
        }
        public void PlayStart()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(StartClip, false);
        }


    }
}
