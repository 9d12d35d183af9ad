/*
 * Client side of one game table, kept as a lazily created singleton. After the base class handles
 * each incoming packet, it decodes the payload bytes into the struct matching the packet's
 * assistant ID and raises the matching event through EventCenter. The station response goes
 * through InitGameState, which acts only in the GS_WAIT_ARGEE state and also sets
 * GameConfig.Instance.isSuper. Base handling runs first in both overrides, so anything the base
 * class records is in place before decoding.
 */
using UnityEngine;
using GameAdapter;
using Common;
using RoomInterface;
using Tools;
using EventHandleModel;

namespace WaterMargin
{
    public class GameLogicTable : GameLogicBase
    {


        /// <summary>
        /// Backing field for Instance; it stays null until the first get.
        /// </summary>
        static GameLogicTable instance;
        /// <summary>
        /// Private, so Instance is the only way to get a table. The local player's record is read
        /// without a null check, so GetMySelfRoomPlayerInfo must return one here.
        /// </summary>
        GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomPlayer mySelf = GetMySelfRoomPlayerInfo();
            long iMoney = mySelf.Money;
            string yName = mySelf.NickName;
            int mLocalSeat = mySelf.LogicSeat;
            int mDeskNo = mySelf.DeskNo;
            this.UpdateDeskSeat(mDeskNo, mLocalSeat);
        }


        public static GameLogicTable Instance
        {
            get
            {
                // The first access builds the table with 0 and 180 as deskno and maxplayers. Later
                // calls return that same object, and nothing here resets it.
                if (instance == null)
                {
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        protected override void dealGameStationResp(byte[] data)
        {
            // Base handling runs before InitGameState, which reads GameStatus and decodes the same
            // bytes.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            this.ProcessNotify(package);
        }

        /// <summary>
        /// Empty override: self-player data takes no action at this table, and the base version is
        /// not called.
        /// </summary>
        protected override void dealPlayerDataSelf(RoomPlayer user)
        {
        }

        public void ProcessNotify(IProtocol package)
        {
            byte[] data = package.GetData();
            // The package must also implement INetHead, or this cast throws InvalidCastException.
            // AssID selects the payload type below.
            uint bAssistantID = ((INetHead)package).AssID;
            ProcessGameLogic(data, bAssistantID);
        }

        /// <summary>
        /// Each case follows one pattern. It creates an empty struct only to supply its runtime
        /// type, lets BytesToStruct build a filled one from the bytes, wraps it in the event class
        /// for that message and triggers it at once.
        /// </summary>
        void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            switch (bAssistantID)
            {
                case (uint)RecvMessage.ASS_GAME_BEGIN:
                    {
                        GameBegin_Data _data = new GameBegin_Data();
                        _data = (GameBegin_Data)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameBegin _LBEvent = new GameBegin(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);

                    }
                    break;
                case (uint)RecvMessage.Play_ReshScroll:
                    {
                        CMD_S_TypeScroll _data = new CMD_S_TypeScroll();
                        _data = (CMD_S_TypeScroll)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameRollResultBack _LBEvent = new GameRollResultBack(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);

                    }
                    break;
                case (uint)RecvMessage.Play_Big:
                    {
                        CMD_S_DaXioRelult _data = new CMD_S_DaXioRelult();
                        _data = (CMD_S_DaXioRelult)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameBiBeiResultBack _LBEvent = new GameBiBeiResultBack(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);

                    }
                    break;
                case (uint)RecvMessage.Play_AddScoreResult:
                    {
                        CMD_S_AddScore _data = new CMD_S_AddScore();
                        _data = (CMD_S_AddScore)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameAddScoreResult _LBEvent = new GameAddScoreResult(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);

                    }
                    break;
                case (uint)RecvMessage.Play_AddBetResult:
                    {
                        CMD_S_BulletCount _data = new CMD_S_BulletCount();
                        _data = (CMD_S_BulletCount)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameBuyCoinResult _LBEvent = new GameBuyCoinResult(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);

                    }
                    break;
                case (uint)RecvMessage.Play_WinScore:
                    {
                        CMD_S_WinScore _data = new CMD_S_WinScore();
                        _data = (CMD_S_WinScore)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameWinScoreResult _LBEvent = new GameWinScoreResult(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);

                    }
                    break;
                case (uint)RecvMessage.Play_BiBei:
                    {
                        CMD_S_BiBeiData _data = new CMD_S_BiBeiData();
                        _data = (CMD_S_BiBeiData)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameBiBeiStr _LBEvent = new GameBiBeiStr(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);

                    }
                    break;
                case (uint)RecvMessage.Play_Mary://马力
                    {
                        CMD_S_MaLi _data = new CMD_S_MaLi();
                        _data = (CMD_S_MaLi)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        GameMaryResult _LBEvent = new GameMaryResult(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);
                    }
                    break;
                case (uint)RecvMessage.Super_Sys_Update_Back:
                    {
                        // This message raises its event without decoding; any bytes that came with
                        // it are ignored.
                        SuperUpdateUI _LBEvent = new SuperUpdateUI();
                        EventCenter.Instance.TriggerEvent(_LBEvent);
                    }
                    break;
                case (uint)RecvMessage.Super_Sys_Update_Data:
                    {
                        S_C_SpuerUpdate _data = new S_C_SpuerUpdate();
                        _data = (S_C_SpuerUpdate)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());


                        SuperUpdateUserInfo _LBEvent = new SuperUpdateUserInfo(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);
                    }
                    break;
                case (uint)RecvMessage.Super_Sys_Update_Control_Data:
                    {
                        S_C_SuperUadateControl _data = new S_C_SuperUadateControl();
                        _data = (S_C_SuperUadateControl)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());

                        SuperUpdateControlInfo _LBEvent = new SuperUpdateControlInfo(_data);
                        EventCenter.Instance.TriggerEvent(_LBEvent);
                    }
                    break;
                // Assistant IDs with no case end here and are dropped with no event.
                default:
                    {

                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the status held by the base class, not the bytes, to decide what the bytes
        /// contain. Only GS_WAIT_ARGEE decodes anything; every other status leaves state untouched
        /// and raises no event.
        /// </summary>
        public void InitGameState(byte[] data)
        {
            switch ((GameState)this.GameStatus)
            {
                case GameState.GS_WAIT_SETGAME:
                    break;
                case GameState.GS_WAIT_ARGEE:
                    GameStation_Base _data = new GameStation_Base();
                    // A byte count that AssertSize rejects ends the method with no event and
                    // isSuper left as it was.
                    if (!HNNetToolKit.Instance.AssertSize(data.Length, _data.GetType()))
                    {
                        return;
                    }
                    _data = (GameStation_Base)HNNetToolKit.Instance.BytesToStruct(data, _data.GetType());
                    // Any non-zero flag counts as true: 0 gives false, while 1 or 2 give true.
                    GameConfig.Instance.isSuper = _data.bIsAdministrator == 0 ? false : true;

                    // Triggered only after isSuper is set, so listeners of this event see the
                    // updated flag.
                    GameStationArgee _LBEvent = new GameStationArgee(_data);
                    EventCenter.Instance.TriggerEvent(_LBEvent);

                    break;
                case GameState.GS_PLAY_GAME:
                    break;
                case GameState.GS_WAIT_NEXT:
                    break;
                default:
                    break;
            }
        }

    }
}
