/*
 * Runs one fishing game session on the client: Init, called from Start, sets up config, asks the
 * server for game info, loads the UI and scene prefabs, starts the input, fish and fish-array
 * managers, subscribes to room and game events and fills the seats already taken. Seats arrive as
 * logic seats and are mapped to view seats before they index FishGameUI.platforms, while
 * GameConfig's per-seat arrays stay indexed by logic seat. Sit, stand, fire and timeout events
 * drive AddPlayer, RemovePlayer, ShootRequest and the cannons' super power, and Update fires the
 * local cannon on a timer in auto mode. Quitting goes through QuickGame, whose callback removes
 * the listeners, clears the fish and destroys the logic table.
 */
using System.Collections.Generic;
using Tools;
using UnityEngine;

namespace BelveNia
{
    /// <summary>
    /// 捕鱼游戏入口: 请求游戏信息, 加载界面和场景, 管理座位和开炮
    /// </summary>
    public class FishGameManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; FishGameUI reaches the manager through it.
        /// </summary>
        public static FishGameManager instance;
        public int admin = 0;//判定玩家是不是超级管理员1是0不是
        /// <summary>
        /// The local player's cannon, set by AddPlayer when the seat is this client's;
        /// FishGameUI.LockFish clears its lock target through it.
        /// </summary>
        public Connon myConnon;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            Init();
        }

        void Init()
        {
            // Config first, because AddPlayer writes into its per-seat arrays.
            HNSingleton<GameConfig>.Instance.Init();
            GameLogicTable.Instance.SendGameInfo();
            // AddPlayer below reads FishGameUI.instance.platforms, so the UI prefab has to be
            // loaded before the seated players are added.
            ResourcesLoader.instance.Load("FishGameUI", transform.parent, true);
            ResourcesLoader.instance.Load("FishGameScene", transform.parent, true);
            InputManager.instance.Init();
            FishManager.instance.Init();
            FishArray.instance.Init();
            // Listeners go on before the seated players are added; a seat reported both here and
            // by a sit event is filled once, because AddPlayer skips a seat whose platform is
            // already active.
            AddListener();

            // Players already seated before this client joined.
            List<bool> bList = GameLogicTable.Instance.GetExistPlayer();
            // The list index is the logic seat, and true marks a taken seat.
            for (int i = 0; i < bList.Count; ++i)
            {
                if (bList[i])
                {
                    AddPlayer(i);
                }
            }
            // Shop money and the total count start from zero each time a session starts.
            HNSingleton<GameConfig>.Instance.iShopMoney = 0;
            HNSingleton<GameConfig>.Instance.totalCount = 0;
            // Keeps the device screen awake for the whole session.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        /// <summary>
        /// Every handler added here has a matching removal in RemoveListener, which ClearData calls
        /// on the way out.
        /// </summary>
        void AddListener()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.UserFire, UserShoot, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(DataEventID.BulletIonTimeout, BulletIonTimeout, false);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent, false);
        }

        void RemoveListener()
        {
            // Does nothing when the event centre instance is null.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_UserSit_Event, HandlerUserSitEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_User_Up_Event, HandlerUserUpEvent);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.UserFire, UserShoot);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(DataEventID.BulletIonTimeout, BulletIonTimeout);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
        }

        /// <summary>
        /// Maps a server logic seat to the local view seat when the table uses view translation,
        /// otherwise returns it unchanged; platforms are indexed by the result.
        /// </summary>
        int ViewSeat(int logicSeat)
        {
            if (GameLogicTable.Instance.IsViewTran())
                return GameLogicTable.Instance.LogicToViewSeatNoForFish(logicSeat);
            return logicSeat;
        }

        void BulletIonTimeout(EventHandleModel.IEvent evt)
        {
            CMD_S_BulletIonTimeoutEvent msgEvent = evt as CMD_S_BulletIonTimeoutEvent;
            // dwFireUser is read as a logic seat; the cannon at that seat loses its super power,
            // and a missing platform or cannon is skipped.
            ShootPlatform platform = FishGameUI.instance.platforms[ViewSeat(msgEvent.data.dwFireUser)];
            if (platform != null && platform.connon != null)
                platform.connon.CancleSuperPower();
        }

        void HandlerUserSitEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserSitEvent msgEvent = evt as HallEvent.HNRoomUserSitEvent;
            RoomInterface.RoomPlayer user = GameLogicTable.Instance.GetUserByUserID(msgEvent.UserID);
            // Only a sit at this client's desk by a known user adds a cannon; the logic seat is
            // passed on and AddPlayer maps it itself.
            if (msgEvent.DeskNo == GameLogicTable.Instance.myInfo.DeskNo && user != null)
            {
                AddPlayer(msgEvent.LogicSeat);
            }
        }

        void HandlerUserUpEvent(EventHandleModel.IEvent evt)
        {
            HallEvent.HNRoomUserUpEvent msgEvent = evt as HallEvent.HNRoomUserUpEvent;
            if (GameLogicTable.Instance.myInfo.DeskNo == msgEvent.DeskNo)
            {
                // RemovePlayer takes a view seat, so the mapping is done here, while the kill
                // counter below stays indexed by the logic seat.
                RemovePlayer(ViewSeat(msgEvent.LogicSeat));
                HNSingleton<GameConfig>.Instance.killFishMessage[msgEvent.LogicSeat] = 0;
            }
        }

        void UserShoot(EventHandleModel.IEvent evt)
        {
            CMD_S_UserFireEvent msgEvent = evt as CMD_S_UserFireEvent;
            // Server fire broadcasts take the same path as local shots; the fire node tells
            // ShootRequest which case it is.
            ShootRequest(msgEvent.data.chair_id, msgEvent);
        }

        /// <summary>
        /// Takes a logic seat: fish_score and killFishMessage use it directly and only the platform
        /// lookup is mapped. With no user at that station the platform stays hidden.
        /// </summary>
        public void AddPlayer(int i)
        {
            ShootPlatform platform = FishGameUI.instance.platforms[ViewSeat(i)];
            // An active platform means the seat is already filled.
            if (platform.gameObject.activeSelf)
            {
                return;
            }
            RoomInterface.RoomPlayer user = GameLogicTable.Instance.GetUserByDeskStation(i);
            if (user != null)
            {
                platform.index = i;
                platform.gameObject.SetActive(true);
                HNSingleton<GameConfig>.Instance.fish_score[i] = user.Money;
                HNSingleton<GameConfig>.Instance.killFishMessage[i] = 0;
                platform.SetMoney(user.Money);
                platform.SetUserName(platform.index);
                // Kind 2 is the local player's cannon, kind 3 a remote one.
                if (platform.index == GameLogicTable.Instance.myInfo.LogicSeat)
                {
                    platform.connon = Connon.GetInstance(2, platform);
                    myConnon = platform.connon;
                }
                else
                {
                    platform.connon = Connon.GetInstance(3, platform);
                }
            }
        }

        public void RemovePlayer(int i)
        {
            // Takes a view seat, unlike AddPlayer.
            ShootPlatform platform = FishGameUI.instance.platforms[i];
            if (platform.connon != null)
            {
                // Unity's Destroy takes effect after the current frame, so the cannon can still be
                // read just below.
                Destroy(platform.connon.gameObject);
                // Our own cannon removed means this client was put off the table.
                if (platform.connon.selfPlayer)
                {
                    HNLogger.LogError("被迫下线", GetType());
                    QuickGame(BLMGameRunState.InLogin);
                }
            }
            // Hiding the platform frees the seat for a later AddPlayer, which checks activeSelf.
            platform.gameObject.SetActive(false);
        }

        /// <summary>
        /// 开炮: fireNode 为空时是自己按鼠标方向开炮, 否则是服务器广播的别人开炮
        /// </summary>
        public void ShootRequest(int i, CMD_S_UserFireEvent fireNode = null)
        {
            // Nothing can be shot before the local player's info is known.
            if (GameLogicTable.Instance.myInfo == null)
            {
                HNLogger.LogError("玩家数据为空不能做任何事情");
                return;
            }
            ShootPlatform platform = FishGameUI.instance.platforms[ViewSeat(i)];
            Vector3 dir = Vector3.zero;
            if (fireNode == null)
            {
                RaycastHit hit;
                Ray ray = FishGameUI.instance.sceneCamera.ScreenPointToRay(Input.mousePosition);
                // The ray from the mouse position must hit a collider; a miss cancels the shot.
                Physics.Raycast(ray, out hit);
                if (hit.transform == null)
                    return;
                Vector3 aimPoint = hit.point;
                // Putting the aim point at the cannon's depth keeps the direction in the cannon's
                // plane: a cannon at (0,-4,5) and a hit at (3,0,9) give the aim point (3,0,5) and
                // the direction (0.6,0.8,0).
                aimPoint.z = platform.connon.transform.position.z;
                dir = (aimPoint - platform.connon.transform.position).normalized;
                if (!HNSingleton<GameConfig>.Instance.IsAutoAttack)
                {
                    // In manual mode the aim point is checked for a fish to lock; auto mode skips
                    // this.
                    FishManager.instance.CheckLockFish(aimPoint, platform);
                }
            }
            else
            {
                // A broadcast carries the shooter's score, stored by logic seat before the
                // own-seat check returns.
                HNSingleton<GameConfig>.Instance.fish_score[i] = fireNode.data.fish_score;
                // Our own shot was already fired when it was sent.
                if (fireNode.data.chair_id == GameLogicTable.Instance.myInfo.LogicSeat)
                    return;
            }
            // Reached by both cases; a remote shot keeps dir at zero and hands the fire node to
            // Shoot.
            if (platform.connon == null)
            {
                Debug.LogError("玩家:" + i + "未初始化");
                return;
            }
            platform.connon.Shoot(dir, fireNode);
        }

        public void ClearData()
        {
            RemoveListener();
            FishManager.instance.ClearData();
        }

        private void OnQuitGameEvent(EventHandleModel.IEvent obj)
        {
            var resetEvent = obj as RoomInterface.NotifyCallGameQuitEvent;
            try
            {
                // Only a quit meant for the game this room socket is connected to is acted on; if
                // this check throws, the game quits anyway with the event's next state.
                if (resetEvent != null && resetEvent.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                {
                    QuickGame(resetEvent.NextState);
                }
            }
            catch (System.Exception)
            {
                QuickGame(resetEvent.NextState);
            }
        }

        /// <summary>
        /// DestroyThisGame is handed to the room as its callback, so the teardown runs through
        /// QuitPlayGame rather than here.
        /// </summary>
        public void QuickGame(BLMGameRunState state)
        {
            // 游戏统一调用该接口退回大厅
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }

        void DestroyThisGame()
        {
            // Listeners and fish are cleared before the logic table is destroyed.
            ClearData();
            GameLogicTable.Instance.DestroySelf();
        }

        /// <summary>
        /// Seconds since the last automatic shot.
        /// </summary>
        float time = 0;
        void Update()
        {
            // Auto shots need auto mode on and at least one fish; otherwise the timer holds its
            // value.
            if (HNSingleton<GameConfig>.Instance.IsAutoAttack && FishManager.instance.HasFish())
            {
                time += Time.deltaTime;
                // The timer resets to zero rather than subtracting, so the period rounds up to
                // whole frames: with shootSpeed 0.2 and 0.016 s frames, the 13th frame (0.208 s)
                // fires.
                if (time > InputManager.instance.shootSpeed)
                {
                    ShootRequest(GameLogicTable.Instance.myInfo.LogicSeat, null);
                    time = 0;
                }
            }
        }
    }
}
