/*
 * Boots the game scene. Awake loads the FBGameUI_New prefab, applies the "Fast" quality level with
 * in-game iOS anti-aliasing and starts the background music. Start then asks the server for game
 * info.
 */
using UnityEngine;
using HundredBeef;

namespace FourBeef
{
    /// <summary>
    /// 游戏初始化
    /// </summary>
    public class FB_GameInit : MonoBehaviour
    {
        void Awake()
        {
            // 加载游戏界面（加载牛牛游戏界面）
            Singleton<ResoucesLoader>.GetInstance.Load("FBGameUI_New", null);

            // 设置图片精细度 （设置游戏界面的画质）
            FBTools_SingletonMono<FB_GameBGMandPicSetting>.GetInstance.SetPictureQualityLevel("Fast", true);

            // 播放背景音乐
            FBTools_SingletonMono<FB_GameBGMandPicSetting>.GetInstance.SetGameBGM("music/bg");
        }

        void Start()
        {
            FBNetWorkMessageHandler.Instance.SendGameInfo();
        }
    }
}
