/*
 * Runs the table-level game flow for the fish game. Start loads configuration, requests game info,
 * loads the UI and scene prefabs, initialises the input, fish and formation managers, registers
 * event handlers, and seats every player already present. Logical seat numbers become platform
 * indices through LogicToViewSeatNoForFish only when IsViewTran is true, while per-seat GameConfig
 * arrays stay keyed by logical seat. After that, events drive seating, leaving, remote shots and
 * power timeouts, and Update fires automatically while auto attack is on. QuickGame exits through
 * the room content, whose callback removes the listeners and clears fish data.
 */
using System;
using System.Collections.Generic;
using ClientPlat;
using Tools;
using UnityEngine;

namespace WuKongWithSeaEx
{
    public class FishGameManager : MonoBehaviour
    {
        public static FishGameManager instance;
        public int admin;
        public Dictionary<int, int> seatList = new Dictionary<int, int>();
        public Connon myConnon;

        void Awake()
        {
            // Set in Awake, so the last manager to awaken is the one the static field reaches.
            instance = this;
        }
        // Use this for initialization
        void Start()
        {
            Init();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            // GameConfig is initialised first because AddPlayer, called further down, writes into
            // its per-seat arrays.
            HNSingleton<GameConfig>.Instance.Init();
            GameLogicTable.Instance.SendGameInfo();
            ResourcesLoader.instance.Load("FishGameUI", transform.parent);
            ResourcesLoader.instance.Load("FishGameScene", transform.parent);
            InputManager.instance.Init();
            FishManager.instance.Init();
            FishArray.instance.Init();
            AddListener();
            // Each position in this list is a logical seat; AddPlayer does its own mapping to a
            // platform.
            List<bool> isExists = GameLogicTable.Instance.GetExistPlayer();
            for (int i = 0; i < isExists.Count; i++)
            {
                if (isExists[i])
                {
                    AddPlayer(i);
                }
            }
            HNSingleton<GameConfig>.Instance.iShopMoney = 0;
            HNSingleton<GameConfig>.Instance.totalCount = 0;
            // -1 is Unity's SleepTimeout.NeverSleep, which keeps the device screen from sleeping
            // during play.
            Screen.sleepTimeout = -1;

        }

        void AddListener()
        {
            // Each handler added here has a matching removal in RemoveListener. Adding one without
            // the other leaves a handler attached after the game is cleared.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.UserFire, UserShoot);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.BulletIonTimeout, BulletIonTimeout);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit,OnQuitGameEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);

        }

        void RemoveListener()
        {
            // If the event center singleton is already gone, there is nothing to detach and
            // teardown continues.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.UserFire, UserShoot);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.BulletIonTimeout, BulletIonTimeout);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);

        }
        private void OnNotifyUserEnterRoom(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyUserEnterRoomEvent node = evt as RoomInterface.NotifyUserEnterRoomEvent;
            if (node == null)
                //模块已经卸载，不接受外部任何消息
                return;
            else if (ClientPlat.RoomSocket.Instance.ConnectDetail.nameId == node.GameNameID)
            {
                // Only enter-room notices for the game this socket is connected to trigger a fresh
                // game-info request.
                GameLogicTable.Instance.SendGameInfo();
            }
        }
        public void BulletIonTimeout(EventHandleModel.IEvent evt)
        {

            CMD_S_BulletIonTimeoutEvent node = evt as CMD_S_BulletIonTimeoutEvent;
            int index = -1;
            // Uses the same logical-to-view mapping as AddPlayer, so the timeout reaches the
            // platform holding that chair's cannon. A missing platform or cannon is ignored.
            if (GameLogicTable.Instance.IsViewTran())
            {
                index = GameLogicTable.Instance.LogicToViewSeatNoForFish(node.data.chair_id);
            }
            else
            {
                index = node.data.chair_id;
            }
            ShootPlatform born = FishGameUI.instance.platforms[index];
            if (born != null && born.connon != null)
            {
                born.connon.CancleSuperPower();
            }
        }
        void HandlerUserSitEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserSitEvent node = evt as HallEvent.HNRoomUserSitEvent;
            Debug.LogError("++视觉++" + GameLogicTable.Instance.LogicToViewSeatNoForFish(node.LogicSeat) + "======逻辑=======" + node.LogicSeat);
            RoomInterface.RoomPlayer player = GameLogicTable.Instance.GetUserByUserID(node.UserID);
            // Seats only users who are at this client's desk and already known by user id;
            // AddPlayer receives the logical seat and maps it itself.
            if (node.DeskNo == GameLogicTable.Instance.myInfo.DeskNo && player != null)
            {
                Debug.LogError("玩家:" + player.UserID + "进入游戏 桌子:" + node.DeskNo + "座位:" + node.LogicSeat);
                AddPlayer(node.LogicSeat);
            }

        }
        void HandlerUserUpEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserUpEvent node = evt as HallEvent.HNRoomUserUpEvent;
            if (GameLogicTable.Instance.myInfo.DeskNo == node.DeskNo)
            {
                // Unlike the sit handler, this maps to a view index before calling RemovePlayer,
                // because RemovePlayer indexes platforms directly. The kill count is still reset
                // by logical seat.
                int index = -1;
                if (GameLogicTable.Instance.IsViewTran())
                {
                    index = GameLogicTable.Instance.LogicToViewSeatNoForFish(node.LogicSeat);
                }
                else
                {
                    index = node.LogicSeat;
                }
                RemovePlayer(index);
                HNSingleton<GameConfig>.Instance.killFishMessage[node.LogicSeat] = 0;
                Debug.LogError("玩家:" + node.UserID + "离开游戏 桌子:" + node.DeskNo + "座位:" + index);
            }
        }
        /// <summary>
        /// 玩家发射子弹
        /// </summary>
        /// <param name="evt"></param>
        void UserShoot(EventHandleModel.IEvent evt)
        {
            CMD_S_UserFireEvent node = evt as CMD_S_UserFireEvent;
            // chair_id is a logical seat. Passing the event to ShootRequest marks the shot as
            // remote.
            int index = node.data.chair_id;
            ShootRequest(index, node);
        }
        /// <summary>
        /// 添加一个玩家
        /// </summary>
        /// <param name="i"></param>
        public void AddPlayer(int i)
        {
            // platforms is indexed by view position, while GameConfig arrays and model.index use
            // the logical seat i.
            int index = -1;
            if (GameLogicTable.Instance.IsViewTran())
            {
                index = GameLogicTable.Instance.LogicToViewSeatNoForFish(i);
            }
            else
            {
                index = i;
            }
            ShootPlatform model = FishGameUI.instance.platforms[index];
            // An active platform means the seat is already filled, so a repeated sit event does
            // not create a second cannon.
            if (model.gameObject.activeSelf)
            {
                Debug.LogError("位置有人");
                return;
            }

            RoomInterface.RoomPlayer player = GameLogicTable.Instance.GetUserByDeskStation(i);
            if (player != null)
            {
                if (GameLogicTable.Instance.myInfo.LogicSeat == i)
                {

                    // The multiple button and tips are opened only on this client's own seat.
                    model.OpenMulripleButton();
                    model.SetTips();
                }
                model.index = i;
                model.gameObject.SetActive(true);
                // The seat's score starts from the player's money and its kill count from zero.
                HNSingleton<GameConfig>.Instance.fish_score[i] = player.Money;
                HNSingleton<GameConfig>.Instance.killFishMessage[i] = 0;
                model.SetMoney(player.Money);
                model.SetUserName(model.index);
                // The cannon is linked to the platform here; ShootRequest refuses to fire for a
                // platform without one.
                Connon c = Connon.GetInstance(3, model);
                model.connon = c;
            }
            else
            {
                Debug.Log("UnInitialize");
            }
        }
        /// <summary>
        /// 移除一个玩家
        /// </summary>
        /// <param name="i"></param>
        public void RemovePlayer(int i)
        {
            // Takes a view index, not a logical seat.
            ShootPlatform model = FishGameUI.instance.platforms[i];
            if (model.connon != null)
            {
                Destroy(model.connon.gameObject);
                // Destroy is deferred to the end of the frame, so the cannon can still be read
                // here. If it belongs to the local player, the whole game is exited.
                if (model.connon.selfPlayer)
                {
                    HNLogger.LogError("被迫下线", GetType());
                    QuickGame();
                }
            }
            model.gameObject.SetActive(false);

        }
        /// <summary>
        /// 发起射击请求
        /// </summary>
        /// <param name="i"></param>
        public void ShootRequest(int i, CMD_S_UserFireEvent fireNode = null)
        {
            // Without local player data no seat can be resolved, so nothing fires.
            if (GameLogicTable.Instance.myInfo == null)
            {
                HNLogger.LogError("玩家数据为空不能做任何事情");
                return;
            }
            int index = -1;
            if (GameLogicTable.Instance.IsViewTran())
            {
                index = GameLogicTable.Instance.LogicToViewSeatNoForFish(i);
            }
            else
            {
                index = i;
            }
            ShootPlatform shootControler = FishGameUI.instance.platforms[index];
            Vector3 dir = Vector3.zero;

            // A null fireNode means a local shot aimed with the pointer; otherwise the shot is a
            // server event for some seat.
            if (fireNode == null)
            {
                RaycastHit hitInfo;
                Ray ray = FishGameUI.instance.sceneCamera.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hitInfo);
                // The ray from the pointer through the scene camera has to hit a collider; with no
                // hit, no shot is fired.
                if (hitInfo.transform == null)
                {
                    return;
                }
                Vector3 foward = hitInfo.point;
                // The hit point is flattened to the cannon's z so the direction lies in the
                // cannon's plane. For example, a cannon at (0,-4,0) and a hit at (3,0,5) give
                // (3,4,0), normalised to (0.6,0.8,0).
                foward.z = shootControler.connon.transform.position.z;
                dir = foward - shootControler.connon.transform.position;
                dir = dir.normalized;
                if (!HNSingleton<GameConfig>.Instance.IsAutoAttack)
                {
                    // Fish locking is checked only for shots that are not automatic.
                    FishManager.instance.CheckLockFish(foward, shootControler);
                }

            }
            else
            {
                // The server's score for that logical seat is stored even when the event is for
                // this client's own seat. That seat then fires nothing here, because its shots
                // take the local path.
                HNSingleton<GameConfig>.Instance.fish_score[i] = fireNode.data.fish_score;
                if (fireNode.data.chair_id == GameLogicTable.Instance.myInfo.LogicSeat)
                {
                    return;
                }
            }


            if (shootControler.connon == null)
            {
                Debug.LogError("玩家:" + i + "未初始化");
                return;
            }
            // Remote shots pass a zero direction together with the event.
            shootControler.connon.Shoot(dir, fireNode);
        }
        private void OnQuitGameEvent(EventHandleModel.IEvent evt)
        {
            RoomInterface.NotifyCallGameQuitEvent gameQuitEvent = evt as RoomInterface.NotifyCallGameQuitEvent;
            try
            {
                // Quits only on this game's own quit notice. Any exception thrown during the check
                // still leads to quitting with the event's next state.
                if (gameQuitEvent != null && gameQuitEvent.GameNameID == RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuickGame(gameQuitEvent.NextState);
                }

            }
            catch (Exception)
            {
                QuickGame(gameQuitEvent.NextState);
            }


        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public void ClearData()
        {
            // Handlers are detached before fish data is cleared, so no event reaches this manager
            // during teardown.
            RemoveListener();
            FishManager.instance.ClearData();
        }
        /// <summary>
        /// 退出游戏
        /// </summary>
        public void QuickGame(BLMGameRunState nextState = BLMGameRunState.InRoom)
        {
            // Exit is handed to the room content with DestroyThisGame as the completion callback;
            // by default the next state is InRoom.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, nextState);
        }
        private void DestroyThisGame()
        {
            ClearData();
            GameLogicTable.Instance.DestroySelf();
        }
        /// <summary>
        /// Seconds accumulated toward the next automatic shot.
        /// </summary>
        private float time;
        void Update()
        {
            // While auto attack is on and fish exist, frame time accumulates until it exceeds
            // shootSpeed, then the local seat fires and the timer restarts at zero, dropping the
            // excess. With shootSpeed 0.6 and 0.25 s frames, the third frame (0.75) fires. With no
            // fish the timer holds its value.
            if (HNSingleton<GameConfig>.Instance.IsAutoAttack)
            {
                if (FishManager.instance.HasFish())
                {
                    time += Time.deltaTime;
                    if (time > InputManager.instance.shootSpeed)
                    {
                        ShootRequest(GameLogicTable.Instance.myInfo.LogicSeat);
                        time = 0;
                    }
                }
            }
        }
    }
}
