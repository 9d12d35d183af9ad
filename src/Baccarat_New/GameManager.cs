/*
 * On Start, instantiates the "NEW_BJLGAMEUI" prefab at the scene root, asks the game logic table
 * to send game info, and starts the "BG3" background music.
 */
using UnityEngine;
using Tools;
using Baccarat;

namespace Baccarat_New
{
    /// <summary>
    /// 游戏管理类
    /// </summary>
    public class GameManager : MonoBehaviour
    {

        void Start()
        {
            ResourcesLoader.instance.Load("NEW_BJLGAMEUI"); 

            BJL_GameLogicTable.Instance.SendGameInfo();

            //游戏中立即加载大厅背景音乐
            HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(HNSingleton<ResourceCacheManager>.Instance.GetAudio("BG3"));
        }

    }
}
