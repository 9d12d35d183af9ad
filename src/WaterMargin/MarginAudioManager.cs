/*
 * Plays game sound effects and background music chosen by type. Each PlayAudioClip overload first
 * stops all music unless the type is background, then looks the clip up in
 * ResourcesManager.Instance. When the clip is null it logs an error and returns. Otherwise it
 * hands the clip to the shared HNAudioManager: background goes through PlayBackground and every
 * other type through Play. The indexed overload differs only in its lookup, which uses the index
 * for Click clips.
 */
using UnityEngine;
namespace WaterMargin
{
    public class MarginAudioManager
    {
        /// <summary>
        /// 播放特定音频；保证AudioClip不为空
        /// </summary>
        /// <param name="PlayingAudio"></param>
        public static void PlayAudioClip(GameConfig.AudioType PlayingAudio)
        {
            // The stop happens before the null check, so a missing non-background clip still
            // silences whatever was playing.
            if(PlayingAudio != GameConfig.AudioType.BackGroud)
            {
                StopAllMusic();
            }    
            AudioClip CurPlayAudio = GetAudioClip(PlayingAudio);
            if (CurPlayAudio == null)
            {
                Debug.LogError("音频：" + PlayingAudio.ToString() + "为空！");
                return;
            }
            if (PlayingAudio == GameConfig.AudioType.BackGroud)
            {        
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(CurPlayAudio);
            }
            else
            {
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(CurPlayAudio);
            }
        }
        /// <summary>
        /// 播放特定Index的GameAudio；保证AudioClip不为空
        /// </summary>
        /// <param name="PlayingAudio">音频类型</param>
        /// <param name="AudioIndex">音频Index</param>
        public static void PlayAudioClip(GameConfig.AudioType PlayingAudio,int AudioIndex)
        {
            if (PlayingAudio != GameConfig.AudioType.BackGroud)
            {
                StopAllMusic();
            }
            // Going through the indexed lookup means a Click request plays the clip chosen by
            // AudioIndex rather than the fixed entry.
            AudioClip CurPlayAudio = GetAudioClip(PlayingAudio,AudioIndex);
            if (CurPlayAudio == null)
            {
                Debug.LogError("音频：" + PlayingAudio.ToString() + AudioIndex.ToString() + "为空！");
                return;
            }
            if (PlayingAudio == GameConfig.AudioType.BackGroud)
            {
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(CurPlayAudio);
            }
            else
            {
                Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(CurPlayAudio);
            }
        }


        /// <summary>
        /// 获取特定的AudioClip
        /// </summary>
        /// <param name="PlayingAudio">音频类型</param>
        private  static AudioClip GetAudioClip(GameConfig.AudioType PlayingAudio)
        {
            // Get and GetScore share one clip here. Click always uses bigOrSmallClips entry 10, so
            // that array needs at least 11 entries.
            switch (PlayingAudio)
            {
                case GameConfig.AudioType.BackGroud:
                    return ResourcesManager.Instance.backgroundAudioClip;
                case GameConfig.AudioType.Paodeng:
                    return ResourcesManager.Instance.paodengAudioClip;
                case GameConfig.AudioType.BeginWin:
                    return ResourcesManager.Instance.beginWinAudioClip;
                case GameConfig.AudioType.Win:
                    return ResourcesManager.Instance.winAudioClip;
                case GameConfig.AudioType.Lose:
                    return ResourcesManager.Instance.loseAudioClip;
                case GameConfig.AudioType.Get:
                case GameConfig.AudioType.GetScore:
                    return ResourcesManager.Instance.getAudioClip;
                case GameConfig.AudioType.Coin:
                    return ResourcesManager.Instance.CoinAudioClip;
                case GameConfig.AudioType.Click:
                    return ResourcesManager.Instance.bigOrSmallClips[10];
                default:
                    return null;
            } 
        }
        /// <summary>
        /// 获取特定的AudioClip
        /// </summary>
        /// <param name="PlayingAudio">AudioClip类型</param>
        /// <param name="AudioIndex">index索引</param>
        private static AudioClip GetAudioClip(GameConfig.AudioType PlayingAudio,int AudioIndex)
        {
            // Unlike the one-argument lookup, this one has no GetScore case, so GetScore falls to
            // null, which the caller logs. AudioIndex is read only for Click and must fall within
            // bigOrSmallClips.
            switch (PlayingAudio)
            {
                case GameConfig.AudioType.BackGroud:
                    return ResourcesManager.Instance.backgroundAudioClip;
                case GameConfig.AudioType.Paodeng:
                    return ResourcesManager.Instance.paodengAudioClip;
                case GameConfig.AudioType.BeginWin:
                    return ResourcesManager.Instance.beginWinAudioClip;
                case GameConfig.AudioType.Win:
                    return ResourcesManager.Instance.winAudioClip;
                case GameConfig.AudioType.Lose:
                    return ResourcesManager.Instance.loseAudioClip;
                case GameConfig.AudioType.Get:
                    return ResourcesManager.Instance.getAudioClip;
                case GameConfig.AudioType.Coin:
                    return ResourcesManager.Instance.CoinAudioClip;
                case GameConfig.AudioType.Click:
                    return ResourcesManager.Instance.bigOrSmallClips[AudioIndex];
                default:
                    return null;
            }
        }


        /// <summary>
        /// 停止所有音乐
        /// </summary>
        private static void StopAllMusic()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.StopAllMusic();
        }
    }
}
