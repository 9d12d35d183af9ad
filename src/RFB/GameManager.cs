/*
 * When the scene starts, instantiates the NewGameUI prefab and fits it to the screen aspect, asks
 * the logic table to send game info, and starts the background music.
 */
using UnityEngine;

namespace RFB
{
    /// <summary>
    /// 模板UI 入口
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private void Start()
        {
            var ui = ResourcesLoader.instance.Load("NewGameUI");

            if (ui != null)
                UtilsTool.ScreenAspect(ui.transform);

            RFB_GameLogicTable.Instance.SendGameInfo();
            AudioPlayer.PlayerBG("background_music");
        }
    }
}
