/*
 * Sets up the root of the game scene's UI. Awake stores the static Instance, makes sure the image,
 * button, resource and event-listener components exist on the same object, starts the background
 * music and sends game info. It also subscribes to user-enter-room notifications and sends game
 * info again when a notification matches the current room. OnDestroy removes that subscription and
 * destroys the object.
 */
using UnityEngine;


namespace WaterMargin
{
    public class GameUI : RichBehaver
    {
        #region 变量
        //游戏UI单例
        public static GameUI Instance;
        /// <summary>
        /// ImageUI信息操作类
        /// </summary>
        [HideInInspector]
        public ImageUIInfo imageUiInfo;
        /// <summary>
        /// ButtonUI信息操作类
        /// </summary>
        [HideInInspector]
        public ButtonUIInfo buttonUiInfo;
        #endregion

        #region GameUI初始化
        /// <summary>
        ///     Awake().
        ///     初始化GameUI
        /// </summary>
        private void Awake()
        {
            //生成单例GameUI
            Instance = this;
            //添加脚本组件
            AddScripts();
            //播放背景音乐
            MarginAudioManager.PlayAudioClip(GameConfig.AudioType.BackGroud);

            GameLogicTable.Instance.SendGameInfo();
            GameLogicTable.Instance.ToString();
            // The subscription is added here in Awake and removed in OnDestroy, so the handler is
            // only registered while this object is alive.
            AddListenEvent(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
        }

        /// <summary>
        /// Only a NotifyUserEnterRoomEvent whose GameNameID equals the nameId of the room socket's
        /// current connection sends game info again. Any other event, or an id that does not match,
        /// is ignored.
        /// </summary>
        private void OnNotifyUserEnterRoom(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyUserEnterRoomEvent e = evt as RoomInterface.NotifyUserEnterRoomEvent;
            if (e != null)
            {
                if (ClientPlat.RoomSocket.Instance.ConnectDetail.nameId == e.GameNameID)
                {
                    GameLogicTable.Instance.SendGameInfo();
                }
            }
        }
        #endregion

        #region AddScripts-添加脚本组件
        /// <summary>
        ///     AddScripts()
        /// </summary>
        private void AddScripts()
        {
            // Each component is reused if it is already on the object and added only when it is
            // missing. This runs before the music call, because the audio lookup reads
            // ResourcesManager.Instance, and a newly added ResourcesManager sets that in its
            // Awake.
            imageUiInfo = transform.GetComponent<ImageUIInfo>();
            if (imageUiInfo == null)
            {
                imageUiInfo = gameObject.AddComponent<ImageUIInfo>();
            }
            if (transform.GetComponent<ResourcesManager>() == null)
            {
                gameObject.AddComponent<ResourcesManager>();
            }
            buttonUiInfo = transform.GetComponent<ButtonUIInfo>();
            if (buttonUiInfo == null)
            {
                buttonUiInfo = gameObject.AddComponent<ButtonUIInfo>();
            }
            if (transform.GetComponent<EventListenerCenter>() == null)
            {
                gameObject.AddComponent<EventListenerCenter>();
            }
        }
        #endregion

        #region OnDestroy
        private void OnDestroy()
        {
            RemoveListenEvent(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
            Destroy(gameObject);
        }
        #endregion
    }
}
