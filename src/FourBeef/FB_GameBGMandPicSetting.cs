/*
 * Applies audio and graphics settings for the game. SetGameBGM loads a clip by name and plays it
 * as background music. SetPictureQualityLevel first may set iOS anti-aliasing, then switches
 * Unity's quality level by name.
 */
using UnityEngine;
using HundredBeef;

namespace FourBeef
{
    public class FB_GameBGMandPicSetting :FBTools_SingletonMono<FB_GameBGMandPicSetting>
    {
        /// <summary>
        /// 设置游戏背景音乐
        /// </summary>
        /// <param name="BGMName">背景音乐名称</param>
        public void SetGameBGM(string BGMName)
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(Singleton<ResoucesLoader>.GetInstance.LoadAudio(BGMName));
        }

        /// <summary>
        /// 设置图片精细度
        /// </summary>
        /// <param name="QualityLevelName">图片精细度名称</param>
        public void SetPictureQualityLevel(string QualityLevelName,bool IsInGame)
        {
            SetAntiAliasingForIOS(IsInGame);
            string[] levelNames = UnityEngine.QualitySettings.names;
            // The name must match exactly, case included. If no level matches, the quality level
            // stays unchanged and only the iOS anti-aliasing step has taken effect.
            for (int index = 0; index < levelNames.Length; index++)
            {
                if (string.Equals(levelNames[index], QualityLevelName))
                {
                    UnityEngine.QualitySettings.SetQualityLevel(index, true);
                    break;
                }
            }
        }

        /// <summary>
        /// 设置 IOS平台反锯齿，在游戏中时设置为2。
        /// </summary>
        /// <param name="IsInGame">是不是在游戏中</param>
        void SetAntiAliasingForIOS(bool IsInGame)
        {
            // Applies only on an iPhone player and only in game; otherwise anti-aliasing is left
            // untouched.
            if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer && IsInGame)
            {
                UnityEngine.QualitySettings.antiAliasing = 2;
            }
        }
    }
}
