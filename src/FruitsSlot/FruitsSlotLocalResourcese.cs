/*
 * Scene-held store of sprite arrays and audio clips for the fruit slot, exposed through a static
 * Instance that the views use to play sounds. Each Play method hands one clip to the
 * HNAudioManager behaviour singleton, playing it once with a zero argument. PlayBGM1 goes through
 * PlayBackground instead, PlayWin first stops all music, and PlayPond does nothing.
 */
using UnityEngine;
namespace FruitsSlot
{
    public class FruitsSlotLocalResourcese : MonoBehaviour
    {
        public static FruitsSlotLocalResourcese Instance;
        /// <summary>
        /// Indexed by the symbol ids in GameConfig.iTypeImgid when GamePlayView loads result
        /// images, so its order must match those ids.
        /// </summary>
        public Sprite[] FruitSlotSprites;
        public Sprite[] NumberSprites;
        public Sprite[] RulesSprite;
        public Sprite[] SmallNumberSprites;
        public AudioClip BGM1;
        public AudioClip ButtonClip;
        public AudioClip LineClip;
        public AudioClip Win;
        public AudioClip Stroll;
        public AudioClip StartClip;
        public AudioClip Stop;
        public AudioClip CaiJin;
        public AudioClip GetMoney;
        public AudioClip Deng;
        public Sprite[] WinSprites;
        void Awake()
        {
            // Instance points at the most recently awoken copy and is never cleared here, so
            // callers depend on this object being in the scene.
            Instance = this;
        }
        public void PlayBGM1()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(BGM1);
        }
        public void PlayButton()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(ButtonClip, false, 0f);
        }

        public void PlayStop()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(Stop, false, 0f);
        }
        public void PlayLine()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(LineClip, false, 0f);
        }

        public void PlayWin()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(Win, false, 0f);
        }
        public void PlayPond()
        {
        }
        public void PlayStroll()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(Stroll, false, 0f);
        }
        public void PlayStart()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(StartClip, false, 0f);
        }
        public void PlayGetMoney()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(GetMoney, false, 0f);
        }
        public void PlayDeng()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(Deng, false, 0f);
        }

    }
}
