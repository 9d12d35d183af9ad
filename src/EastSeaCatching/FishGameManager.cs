/*
 * Runs the fishing table for one client. On Start it initialises the game config, asks the game
 * logic for game info, loads the UI and scene, initialises input and fish systems, subscribes to
 * room and fire events, and seats everyone already at the table. Seats arrive as logic seats and
 * are converted to view seats through GameLogicTable whenever a ShootPlatform in
 * FishGameUI.platforms is looked up, while the GameConfig score arrays stay keyed by logic seat.
 * Shots reach ShootRequest by two paths: the local player's mouse or auto-fire timer, and server
 * fire events for the other players. Leaving goes through QuickGame, whose callback removes
 * listeners, clears fish data and destroys the game logic table.
 */
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UserInterface;

namespace EastSeaCatching
{

    public class FishGameManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other scripts reach the manager through this, and a later instance
        /// overwrites it.
        /// </summary>
        public static FishGameManager instance;
        public int admin = 0;//判定玩家是不是超级管理员1是0不是
        /// <summary>
        /// Read by FishGameUI.LockFish, which clears this cannon's lockFish when fish locking is
        /// switched off.
        /// </summary>
        public Connon myConnon;
        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            Init();
        }

        void Init()
        {
            // GameConfig is initialised before anything else here reads it; its shop money and
            // total count are zeroed only at the end of Init.
            Tools.HNSingleton<GameConfig>.Instance.Init();//初始化游戏配置
            GameLogicTable.Instance.SendGameInfo();
            // AddPlayer below reads FishGameUI.instance.platforms, so the UI has to be loaded
            // before the seat loop runs.
            ResourcesLoader.instance.Load("FishGameUI", transform.parent, true);
            ResourcesLoader.instance.Load("FishGameScene", transform.parent, true);
            InputManager.instance.Init();
            FishManager.instance.Init();
            FishArray.instance.Init();
            // Listeners are registered before the players already present are seated, so later sit
            // and leave events go to the handlers below.
            AddListener();

            // The list index is the logic seat; each true entry is seated through AddPlayer, which
            // converts it to a view seat.
            List<bool> bList = GameLogicTable.Instance.GetExistPlayer();
            for (int i = 0; i < bList.Count; ++i)
            {
                if (bList[i])
                {
                    AddPlayer(i);
                }
            }
            Tools.HNSingleton<GameConfig>.Instance.iShopMoney = 0;//商店的钱
            Tools.HNSingleton<GameConfig>.Instance.totalCount = 0;//累计产出
            // Keeps the device screen from dimming while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        void AddListener()
        {
            // Each of these five subscriptions has a matching removal in RemoveListener, which
            // ClearData runs when the game is torn down.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.UserFire, UserShoot, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.BulletIonTimeout, BulletIonTimeout, false);//子弹离子效果过期
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent, false);
        }

        void RemoveListener()
        {
            // The event center may already be gone during teardown, in which case there is nothing
            // to unsubscribe from.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.UserFire, UserShoot);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.BulletIonTimeout, BulletIonTimeout);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
        }

        public void BulletIonTimeout(EventHandleModel.IEvent evt)
        {
            // Platforms are stored by view seat, so the server's chair id is converted first when
            // the view is transformed; a seat with no platform or cannon is skipped.
            CMD_S_BulletIonTimeoutEvent msgEvent = evt as CMD_S_BulletIonTimeoutEvent;
            int TransViewSeat = -1;
            if (GameLogicTable.Instance.IsViewTran())
                TransViewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(msgEvent.data.chair_id);
            else
                TransViewSeat = msgEvent.data.chair_id;
            ShootPlatform platform = FishGameUI.instance.platforms[TransViewSeat];
            if (platform != null && platform.connon != null)
                platform.connon.CancleSuperPower();
        }

        void HandlerUserSitEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserSitEvent msgEvent = evt as HallEvent.HNRoomUserSitEvent;
            RoomInterface.RoomPlayer user = GameLogicTable.Instance.GetUserByUserID(msgEvent.UserID);
            // Only players joining this client's own desk are seated, and the user must already be
            // known to GameLogicTable.
            if (msgEvent.DeskNo == GameLogicTable.Instance.myInfo.DeskNo && user != null)
            {
                Debug.LogError("玩家:" + user.UserID + "进入游戏 桌子:" + msgEvent.DeskNo + "座位:" + msgEvent.LogicSeat);
                // Passes the logic seat; AddPlayer does its own view-seat conversion.
                AddPlayer(msgEvent.LogicSeat);
            }
        }
        void HandlerUserUpEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserUpEvent msgEvent = evt as HallEvent.HNRoomUserUpEvent;
            if (GameLogicTable.Instance.myInfo.DeskNo == msgEvent.DeskNo)
            {
                int TransViewSeat = -1;
                if (GameLogicTable.Instance.IsViewTran())
                    TransViewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(msgEvent.LogicSeat);
                else
                    TransViewSeat = msgEvent.LogicSeat;
                // RemovePlayer takes a view seat, while killFishMessage below is indexed by logic
                // seat, as AddPlayer also does.
                RemovePlayer(TransViewSeat);
                Tools.HNSingleton<GameConfig>.Instance.killFishMessage[msgEvent.LogicSeat] = 0;
                Debug.LogError("玩家:" + msgEvent.UserID + "离开游戏 桌子:" + msgEvent.DeskNo + "座位:" + TransViewSeat);
            }
        }

        void UserShoot(EventHandleModel.IEvent evt)
        {
            CMD_S_UserFireEvent msgEvent = evt as CMD_S_UserFireEvent;
            // The chair id is a logic seat; ShootRequest converts it.
            int pos = msgEvent.data.chair_id;
            ShootRequest(pos, msgEvent);

        }
        /// <summary>
        /// Takes a logic seat. If the matching platform is already active the call only logs and
        /// returns, so seating the same seat twice has no effect; a seat with no user at
        /// GameLogicTable stays inactive.
        /// </summary>
        public void AddPlayer(int i)
        {
            int TransViewSeat = -1;
            if (GameLogicTable.Instance.IsViewTran())
                TransViewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(i);
            else
                TransViewSeat = i;

            ShootPlatform platform = FishGameUI.instance.platforms[TransViewSeat];

            if (platform.gameObject.activeSelf)
            {
                Debug.LogError("位置有人");
                return;
            }
            RoomInterface.RoomPlayer user = GameLogicTable.Instance.GetUserByDeskStation(i);
            if (user != null)
            {
                if (GameLogicTable.Instance.myInfo.LogicSeat == i)
                    platform.OpenMulripleButton();
                // platform.index keeps the logic seat, which the comparisons with myInfo.LogicSeat
                // below rely on.
                platform.index = i;
                platform.gameObject.SetActive(true);
                // Starts the seat's score from the user's money; server fire events later
                // overwrite it in ShootRequest.
                Tools.HNSingleton<GameConfig>.Instance.fish_score[i] = user.Money;
                Tools.HNSingleton<GameConfig>.Instance.killFishMessage[i] = 0;
                platform.SetMoney(user.Money);
                if (platform.index == GameLogicTable.Instance.myInfo.LogicSeat)
                    platform.SetUserName(platform.index);
                Connon connon = new Connon();
                if (platform.index == GameLogicTable.Instance.myInfo.LogicSeat)
                {
                    // The local player's cannon is created with kind 2 and every other player's
                    // with kind 3.
                    connon = Connon.GetInstance(2, platform);
                    platform.SetTips();
                    // The name background moves 300 units left for logic seats 0 and 3 and right
                    // for 2 and 5; seats 1 and 4 leave it where it is.
                    if (platform.index == 0 || platform.index == 3)
                    {
                        FishGameUI.instance.nameBG.localPosition -= new Vector3(300, 0, 0);
                    }
                    else if (platform.index == 2 || platform.index == 5)
                    {
                        FishGameUI.instance.nameBG.localPosition += new Vector3(300, 0, 0);
                    }
                }
                else
                    connon = Connon.GetInstance(3, platform);
                platform.connon = connon;
            }
        }
        /// <summary>
        /// Takes a view seat, unlike AddPlayer.
        /// </summary>
        public void RemovePlayer(int i)
        {
            ShootPlatform platform = FishGameUI.instance.platforms[i];
            if (platform.connon != null)
            {
                Destroy(platform.connon.gameObject);
                // Unity's Destroy takes effect at the end of the frame, so the cannon's selfPlayer
                // flag can still be read here; losing the local player's own seat sends the client
                // back to the login state.
                if (platform.connon.selfPlayer)
                {
                    HNLogger.LogError("被迫下线", GetType());
                    QuickGame(BLMGameRunState.InLogin);
                }
            }
            platform.gameObject.SetActive(false);
        }
        //获取当前玩家鼠标中心点，并发射子弹释放技能
        public void ShootRequest(int i, CMD_S_UserFireEvent fireNode = null)
        {
            // i is a logic seat; fireNode is null for the local player's own shot and carries the
            // server's fire data for everyone else. Nothing is done until this client's player
            // info exists.
            if (GameLogicTable.Instance.myInfo == null)
            {
                HNLogger.LogError("玩家数据为空不能做任何事情");
                return;
            }
            int TransViewSeat = -1;
            if (GameLogicTable.Instance.IsViewTran())
                TransViewSeat = GameLogicTable.Instance.LogicToViewSeatNoForFish(i);
            else
                TransViewSeat = i;

            ShootPlatform platform = FishGameUI.instance.platforms[TransViewSeat];
            Vector3 dir = Vector3.zero;

            //当fireNode==null 为自己发射的子弹
            if (fireNode == null)
            {
                RaycastHit hit;
                Ray ray = FishGameUI.instance.sceneCamera.ScreenPointToRay(Input.mousePosition);
                // With no collider under the pointer the hit stays empty and no shot is fired.
                Physics.Raycast(ray, out hit);
                if (hit.transform == null)
                    return;
                Vector3 aimPoint = hit.point;
                // The aim point is moved onto the cannon's depth so the direction lies in the
                // cannon's plane; a cannon at (0,-4,10) and a hit at (3,0,25) give (3,4,0),
                // normalised to (0.6,0.8,0).
                aimPoint.z = platform.connon.transform.position.z;
                dir = aimPoint - platform.connon.transform.position;//鱼的位置 - 自己当前位置 为向量
                dir = dir.normalized;
                //锁定射击
                if (!Tools.HNSingleton<GameConfig>.Instance.IsAutoAttack)
                {
                    // In manual mode the aim point is also checked for a fish to lock onto; auto
                    // mode skips this.
                    FishManager.instance.CheckLockFish(aimPoint, platform);
                }
            }
            else
            {
                // The server's score for that seat is stored even for the local player, but an
                // echo of the local player's own shot stops here without firing a bullet.
                Tools.HNSingleton<GameConfig>.Instance.fish_score[i] = fireNode.data.fish_score;
	            if (fireNode.data.chair_id == GameLogicTable.Instance.myInfo.LogicSeat)
		            return;
            }
            if (platform.connon == null)
            {
                Debug.LogError("玩家:" + i + "未初始化");
                return;
            }
            // For other players dir is still zero and fireNode is passed on.
            platform.connon.Shoot(dir, fireNode);
        }


        public void ClearData()
        {
			// Listeners are removed first so no room or fire events reach the manager while fish
			// data is cleared.
			RemoveListener();
            FishManager.instance.ClearData();
        }

        private void OnQuitGameEvent(EventHandleModel.IEvent obj)
        {
            var resetEvent = obj as RoomInterface.NotifyCallGameQuitEvent;
            try
            {
                // Quits only when the notice is for the game this room socket is connected to; if
                // that check throws, the quit goes ahead anyway.
                if(resetEvent != null && resetEvent.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuickGame(resetEvent.NextState);
                }
            }
            catch(System.Exception)
            {
                QuickGame(resetEvent.NextState);
            }
        }

        /// <summary>
        /// DestroyThisGame is handed to the room content as the callback that tears the table down.
        /// </summary>
        public void QuickGame(BLMGameRunState state)
        {
            // 游戏统一调用该接口退回大厅
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }
        void DestroyThisGame()
        {
            ClearData();
            // Runs after ClearData, so listeners and fish data are gone before the game logic
            // table is destroyed.
            GameLogicTable.Instance.DestroySelf();
        }
        /// <summary>
        /// Seconds since the last auto-fire shot.
        /// </summary>
        float time = 0;
        void Update()
        {
            if (Tools.HNSingleton<GameConfig>.Instance.IsAutoAttack)
            {
                // The timer runs only while fish exist; with shootSpeed 0.3 at 60 fps a shot goes
                // out about every 19 frames, and the timer restarts from zero after each shot.
                if (FishManager.instance.HasFish())
                {
                    time += Time.deltaTime;
                    if (time > InputManager.instance.shootSpeed)
                    {
                        ShootRequest(GameLogicTable.Instance.myInfo.LogicSeat, null);
                        time = 0;
                    }
                }
            }
        }

    }
}
