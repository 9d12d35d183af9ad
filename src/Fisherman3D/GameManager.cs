/*
 * Runs one fishing table. In Awake it records the local seat and the static instance. Start loads
 * config, input, the UI and scene prefabs, requests game info, subscribes to events and adds a
 * platform for each seated player. Sit, stand, fire and quit events are routed to AddPlayer,
 * RemovePlayer, OtherUserShootRequest and QuickGame, and ClearData runs last through the quit
 * callback. UIBase.instance.platforms, indexed by seat, is the shared state, so UIBase has to be
 * loaded before any player is added.
 */
using UnityEngine;
using System;
using RoomInterface;
using System.Collections.Generic;
using Tools;
using EventHandleModel;
using ClientPlat;
using Type = System.Type;

namespace Fisherman3D
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Static handle assigned in Awake; UserShootRequest reads lockFish through it.
        /// </summary>
        public static GameManager instance;

        public int admin;

        public static double[] fishSpeedConfig;

        /// <summary>
        /// 我的炮台
        /// </summary>
        [HideInInspector]
        public Gun myGun;

        /// <summary>
        /// 我的位置
        /// </summary>
        public int mySeat;

        /// <summary>
        /// When FishManager.selectFish is set and GetFishById finds this fish's fishId,
        /// UserShootRequest aims at its uiPostion instead of the raycast hit.
        /// </summary>
        public Fish lockFish;

        void Awake()
        {
            instance = this;
            // The seat is read from GameLogicTable at Awake, so myInfo must already be filled when
            // the scene starts.
            mySeat = GameLogicTable.Instance.myInfo.LogicSeat;
        }

        /// <summary>
        /// Subscribes five handlers that RemoveListener removes one by one, so the two lists must
        /// stay in step.
        /// </summary>
        private void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.UserFire, UserShoot);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
        }
        private void RemoveListener()
        {
            // When the event center singleton is null, nothing is unsubscribed.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.UserFire, UserShoot);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyUserEnterRoom, OnNotifyUserEnterRoom);
        }

        private void OnNotifyUserEnterRoom(IEvent evt)
        {
            NotifyUserEnterRoomEvent node = evt as NotifyUserEnterRoomEvent;

            // Game info is requested again only when the entered room's game name id matches the
            // current connection.
            if (node != null && RoomSocket.Instance.ConnectDetail.nameId == node.GameNameID)
            {
                GameLogicTable.Instance.SendGameInfo();
            }
        }
        private void UserShoot(IEvent evt)
        {
            // A failed cast yields null, which OtherUserShootRequest ignores.
            CMD_S_UserFireEvent node = evt as CMD_S_UserFireEvent;
            OtherUserShootRequest(node);

        }

        private void OnQuitGameEvent(IEvent evt)
        {
            NotifyCallGameQuitEvent node = evt as NotifyCallGameQuitEvent;
            try
            {
                // The quit is acted on only for this game's name id; if the check throws, the
                // catch still quits with the same NextState.
                if (node != null && node.GameNameID == RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuickGame(node.NextState);
                }
            }
            catch (Exception)
            {
                QuickGame(node.NextState);
                return;
            }
        }

        private void HandlerUserSitEvent(IEvent evt)
        {
            HallEvent.HNRoomUserSitEvent node = evt as HallEvent.HNRoomUserSitEvent;

            RoomPlayer user = GameLogicTable.Instance.GetUserByUserID(node.UserID);

            // A platform is added only for the local desk and only when GameLogicTable knows the
            // user.
            if (node.DeskNo == GameLogicTable.Instance.myInfo.DeskNo && user != null)
            {
                Debug.LogError("玩家:" + user.UserID + "进入游戏 桌子:" + node.DeskNo + "座位:" + node.LogicSeat);
                AddPlayer(node.LogicSeat);
            }
        }

        private void HandlerUserUpEvent(IEvent evt)
        {
            HallEvent.HNRoomUserUpEvent node = evt as HallEvent.HNRoomUserUpEvent;

            if (GameLogicTable.Instance.myInfo.DeskNo == node.DeskNo)
            {
                int seatNo = -1;
                seatNo = node.LogicSeat;

                RemovePlayer(seatNo);
                // Resets the leaving seat's kill counter so a new occupant starts at zero.
                GameConfig.Instance.killFishMessage[node.LogicSeat] = 0;

                Debug.LogError("玩家:" + node.UserID + "离开游戏 桌子:" + node.DeskNo + "座位:" + seatNo);
            }

        }
        /// <summary>
        /// 玩家退出房间 移除GunPlatform
        /// </summary>
        /// <param name="i"></param>
        public void RemovePlayer(int i)
        {
            // The platform stays in the array and is only deactivated; AddPlayer treats an
            // inactive platform as a free seat.
            GunPlatform plat = UIBase.instance.platforms[i];
            if (plat.gun != null)
            { 
                Destroy(plat.gun.gameObject);
            }
            plat.gameObject.SetActive(false);
        }
        void Start()
        {
            GameConfig.Instance.Init();
            InputManager.instance.Init();

            // UIBase must exist before the AddPlayer loop below, because AddPlayer indexes its
            // platforms.
            UIBase.instance = ResourcesLoader.instance.Load("UI/UIBase").GetComponent<UIBase>();
            UIBase.instance.Init();

            GameScene.instance = ResourcesLoader.instance.Load("UI/GameScene").GetComponent<GameScene>();
            GameScene.instance.Init();

            GameLogicTable.Instance.SendGameInfo();
            // Listeners are added after the game info request and before FishManager and player
            // setup.
            AddListener();

            FishManager.instance.Init();

            // The list is indexed by seat, and each true entry gets a platform, so seat 2 true
            // calls AddPlayer(2).
            List<bool> existPlayers = GameLogicTable.Instance.GetExistPlayer();
            for (int i = 0; i < existPlayers.Count; i++)
            {
                if (existPlayers[i])
                {
                    AddPlayer(i);
                }
            }

            // Keeps the device screen from dimming during play.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name="state"></param>
        public void QuickGame(BLMGameRunState state)
        {
            // Cleanup is not done here but in DestroyThisGame, which QuitPlayGame receives as its
            // callback.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }
        private void DestroyThisGame()
        {
            // Data is cleared and listeners removed before the table object destroys itself.
            ClearData();
            GameLogicTable.Instance.DestroySelf();
        }

        /// <summary>
        /// 其他玩家射击请求
        /// </summary>
        /// <param name="fireNode"></param>
        public void OtherUserShootRequest(CMD_S_UserFireEvent fireNode)
        {
            if (fireNode == null)
            {
                return;
            }

            Vector3 touchPoint = Vector3.zero;

            int index = -1;

            // chair_id indexes the platforms array directly.
            index = fireNode.data.chair_id;
            GunPlatform plat = UIBase.instance.platforms[index];

            if (plat.gun == null)
            {
                Debug.LogError("玩家:" + index + "无炮台");
                return;
            }

            // The score is synced for every seat, including the local one, before the early
            // return.
            GameConfig.Instance.fish_score[fireNode.data.chair_id] = (long)fireNode.data.fish_score;
            if (fireNode.data.chair_id == GameLogicTable.Instance.myInfo.LogicSeat) // 是自己射击的 不需要网络消息处理
            {
                return;
            }
            plat.gun.Shoot(fireNode, index);
        }

        /// <summary>
        /// 射击请求
        /// </summary>
        /// <param name="index"></param>
        public void UserShootRequest(int index)
        {
            // The ray goes from the mouse position through the main camera; with no hit, nothing
            // is fired.
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Physics.Raycast(ray, out hit);

            if (hit.transform == null)
                return;
            Vector3 touchPoint = hit.point;

            GunPlatform plat = UIBase.instance.platforms[index];

            //自动打开时，这里不点击射击，射击被自动状态打断
            if (FishManager.instance.lockedFish && FishManager.instance.CheckLockFish(touchPoint, plat) && GameConfig.Instance.IsAutoAttack)
            {
                return;
            }

            if (FishManager.instance.selectFish && FishManager.instance.GetFishById(lockFish.fishId))
            {
                touchPoint = instance.lockFish.uiPostion;
            }
            // Normalization runs on the Vector3, before conversion to Vector2 drops z, so the
            // touch point's z is set to Bullect.depth first.
            touchPoint.z = Bullect.depth;
            Vector2 dir = (touchPoint - plat.gun.shootPoint(0, 110)).normalized;
            // Tap shots pass true here, while AutoShootRequest passes false.
            plat.gun.Shoot(dir, true);
        }

        /// <summary>
        /// 自动射击请求
        /// </summary>
        public void AutoShootRequest()
        {
            // Auto fire is skipped while the room socket is disconnected.
            if (!RoomSocket.Instance.isConnected)
                return;
            GunPlatform plat = UIBase.instance.platforms[GameLogicTable.Instance.myInfo.LogicSeat];
            // With a locked fish, the gun aims at its uiPostion; otherwise it fires along its own
            // up vector.
            if (LockFish.myLockFish)
            {
                Vector3 autoPoint = LockFish.myLockFish.uiPostion;

                autoPoint.z = Bullect.depth;
                Vector2 autoDir = (autoPoint - plat.gun.shootPoint(0, 110)).normalized;
                plat.gun.Shoot(autoDir, false);
            }
            else
            {
                //发射子弹
                plat.gun.Shoot(plat.gun.transform.up, false);
            }
        }

        /// <summary>
        /// 添加玩家
        /// </summary>
        /// <param name="index"></param>
        public void AddPlayer(int index)
        {
            HNLogger.LogError("addPlayer index=" + index);

            // Seats above 3 are folded onto seat 1, so index 5 becomes 1 for the platform, the
            // seat, the user lookup and the score.
            if (index > 3) index = 1;

            int gunType = -1;
            gunType = index;
            GunPlatform plat = UIBase.instance.platforms[gunType];
            // activeSelf marks an occupied seat, which matches RemovePlayer deactivating the
            // platform.
            if (plat.gameObject.activeSelf)
            {
                Debug.LogError("位置有人");
                return;
            }
            plat.gameObject.SetActive(true);

            plat.seat = (short)index;
            plat.gun = Gun.GetInstance(1, plat);

            plat.AddGun(plat.gun);


            RoomInterface.RoomPlayer user = GameLogicTable.Instance.GetUserByDeskStation(index);
            HNLogger.LogError(string.Format("AddPlayer plat = {0},username ={1}, index = {2}",plat,user != null ? user.NickName : null,index));
            if (user != null)
            {
                // The seat's fish score and display start from the user's Money, and the kill
                // counter is reset.
                GameConfig.Instance.fish_score[index] = user.Money;
                GameConfig.Instance.killFishMessage[index] = 0;
                plat.SetScore(user.Money);
                plat.SetUserName(user.NickName);
            }

            // The enter animation plays only when the seated user is the local account.
            if (user != null && user.UserID == GameController.Instance.UserContent.Detail.UserID)
            {
                //进桌玩家的动画
                plat.ShowEnterAnime();
            }
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearData()
        {

            // Unsubscribes first, so events arriving during teardown no longer reach this manager.
            RemoveListener();
            if (FishManager.instance != null)
            {
                FishManager.instance.ClearData();
            }
           
            LockFish.ClearData();
            GameConfig.Instance.ClearData();
        }
    }
}
