/*
 * Turns server messages for this table into typed events and sends the player's game and bank
 * requests back to the server. Each event class pairs one decoded payload struct with a fixed
 * DataEventID, so subscribers to EventCenter can tell events apart by EventType alone.
 * GameLogicTable is a lazily created singleton that receives three kinds of traffic from its base
 * class. Game-station snapshots are decoded according to the current GameStatus. Ordinary game
 * messages and bank replies are routed by their assistant ID. In each case a struct is decoded
 * with HNNetToolKit.BytesToStruct, wrapped in its event and raised synchronously through
 * EventCenter.Instance.TriggerEvent.
 */
using Common;
using UnityEngine;
using GameAdapter;
using RoomInterface;
using Tools;
using EventHandleModel;

namespace HundredBeef
{
    /// <summary>
    /// Carries the TagSuperSet decoded from a SUB_S_SET_RESULT message. The same struct type is
    /// sent outbound by SuperSet.
    /// </summary>
    public class TagSuperSet_Event : IDestroy, IEvent
    {
        public TagSuperSet data;
        public TagSuperSet_Event(TagSuperSet _data)
        {
            data = _data;
        }

        public System.Enum EventType { get { return DataEventID.SuperSet; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.SuperSet.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Shared by bet success and bet failure, and both report DataEventID.XiaZhu. Each constructor
    /// fills only one of data and data_new, and the other keeps its default value. A handler must
    /// therefore check which field is set to tell a placed bet from a rejected one.
    /// </summary>
    public class TagXiaZhu_Event : IDestroy, IEvent
    {
        public TagXiaZhu data;
        public C_S_UserNoteResult_Error data_new;
        public TagXiaZhu_Event(TagXiaZhu _data)
        {
            data = _data;
        }
        public TagXiaZhu_Event(C_S_UserNoteResult_Error data)
        {
            data_new = data;
        }
        public System.Enum EventType { get { return DataEventID.XiaZhu; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.XiaZhu.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Raised for a SUB_S_RANK_NT reply. ApplyToRanker sends the same SHANG_ZHUANG type to the
    /// server.
    /// </summary>
    public class SHANG_ZHUANG_Event : IDestroy, IEvent
    {
        public SHANG_ZHUANG data;
        public SHANG_ZHUANG_Event(SHANG_ZHUANG _data)
        {
            data = _data;
        }

        public System.Enum EventType { get { return DataEventID.ShangZhuang; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.ShangZhuang.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Raised for SUB_S_MONEY_AWARD with the decoded AwardInfo.
    /// </summary>
    public class AwardInfo_Event : IDestroy, IEvent
    {
        public AwardInfo data;
        public AwardInfo_Event(AwardInfo _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.AwardInfoEx; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.AwardInfoEx.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 银行存取返回
    /// </summary>
    public class BankCheckOutIn_Event : IDestroy, IEvent
    {
        /// <summary>
        /// Raised for both ASS_GR_CHECK_IN and ASS_GR_CHECK_OUT replies with an identical payload
        /// type. The event itself does not say whether money went in or out.
        /// </summary>
        public MSG_GR_Check data;
        public BankCheckOutIn_Event(MSG_GR_Check _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.BankCheckOutIn; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.BankCheckOutIn.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 玩家不在坐庄 丢骰子
    /// </summary>
    public class CHANGE_NT_Event : IDestroy, IEvent
    {
        /// <summary>
        /// Has no payload, because SUB_S_CHANGE_BANKER is turned into this event without reading
        /// any message bytes.
        /// </summary>
        public CHANGE_NT_Event()
        {
        }

        public System.Enum EventType { get { return DataEventID.ChangeNt; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.ChangeNt.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Holds one int decoded from a SUB_S_SEND_CARD_FINISH message. The SUB_S_SEND_CARD_POSITION
    /// message raises nothing.
    /// </summary>
    public class SEND_CARD_POSITION_Event : IDestroy, IEvent
    {
        public int data;
        public SEND_CARD_POSITION_Event(int _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.CardPoint; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.CardPoint.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Raised by InitGameState when the table is in GS_FREE, GS_WAIT_NEXT, GS_WAIT_SETGAME or
    /// GS_WAIT_AGREE. All four states share this one snapshot layout.
    /// </summary>
    public class TagGameStation_Base_Event : IDestroy, IEvent
    {
        public TagGameStation_Base data;
        public TagGameStation_Base_Event(TagGameStation_Base _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.GameStationBase; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.GameStationBase.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Raised by InitGameState for a GS_BET snapshot, and only after its size check passes.
    /// </summary>
    public class TagGameStation_Bet_Event : IDestroy, IEvent
    {
        public TagGameStation_Bet data;
        public TagGameStation_Bet_Event(TagGameStation_Bet _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.GameStationBet; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.GameStationBet.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Raised by InitGameState for a GS_SEND_CARD snapshot, and only after its size check passes.
    /// </summary>
    public class TagGameStation_OpenCard_Event : IDestroy, IEvent
    {
        public TagGameStation_OpenCard data;
        public TagGameStation_OpenCard_Event(TagGameStation_OpenCard _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.GameStationOpenCard; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.GameStationOpenCard.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Raised by InitGameState for a GS_PLAY_GAME snapshot, and only after its size check passes.
    /// </summary>
    public class TagGameStation_ShowResult_Event : IDestroy, IEvent
    {
        public TagGameStation_ShowResult data;
        public TagGameStation_ShowResult_Event(TagGameStation_ShowResult _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.GameStationShowResult; } }
        public virtual string ToSring()
        {
            string s = string.Format("EventType:{0}", DataEventID.GameStationShowResult.ToString());
            return s;
        }
        public void DestroySelf()
        {
        }
    }
    //游戏处理核心消息
    public class GameLogicTable : GameLogicBase
    {
        /// <summary>
        /// Backing field for Instance. DestroySelf sets it back to null.
        /// </summary>
        static GameLogicTable instance = null;

        /// <summary>
        /// Private, so a table can only be created through Instance. It reads the local player's
        /// RoomPlayer record and passes that player's DeskNo and LogicSeat to UpdateDeskSeat, so
        /// the table is bound to the seat the player already occupies.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers)
            : base(deskno, maxplayers)
        {
            RoomPlayer user = GetMySelfRoomPlayerInfo();
            long money = user.Money;
            string username = user.NickName;

            int seat = user.LogicSeat;
            int deskIndex = user.DeskNo;
            UpdateDeskSeat(deskIndex, seat);
        }

        /// <summary>
        /// Builds the table on first access with desk 0 and 180 max players. Later accesses return
        /// that same object until DestroySelf clears it.
        /// </summary>
        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameLogicTable(0, 180); ;
                }
                return instance;
            }
        }

        // 开始游戏, 进入游戏厅房间 (断线 / 强退 / 第一次进入)
        protected override void dealGameStationResp(byte[] data)
        {
            // The base handling runs first. InitGameState then branches on GameStatus as it stands
            // after that call.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        protected override void dealGameMessage(IProtocol package)
        {
            // The base class handles the package first. The same package is then decoded here by
            // its assistant ID.
            base.dealGameMessage(package);
            ProcessNotify(package);
        }

        protected override void dealGameBankResp(IProtocol package)
        {
            base.dealGameBankResp(package);
            // Bank replies use a separate switch from game messages, because the two groups use
            // different ID enums.
            BankNotify(package);
        }

        protected override void dealPlayerDataSelf(RoomPlayer user)
        {
        }

        /// <summary>
        /// Clearing the static reference means the next Instance access creates a new table and
        /// looks up the seat again.
        /// </summary>
        public override void DestroySelf()
        {
            base.DestroySelf();
            instance = null;
        }

        //处理通知
        public void ProcessNotify(IProtocol package)
        {
            //定位协议
            byte[] m_Data = package.GetData();
            // The assistant ID alone selects the handler. The raw payload bytes are passed on
            // undecoded.
            uint bAssistantID = package.AssID;
            ProcessGameLogic(m_Data, bAssistantID);
        }

        public void BankNotify(IProtocol package)
        {
            //定位协议
            byte[] m_Data = package.GetData();
            uint bAssistantID = package.AssID;
            ProcessBankLogic(m_Data, bAssistantID);
        }
        /// <summary>
        /// 处理银行
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bAssistantID"></param>
        void ProcessBankLogic(byte[] data, uint bAssistantID)
        {
            // Check-in and check-out replies are decoded and raised the same way. An unrecognised
            // ID falls to default and is dropped.
            switch (bAssistantID)
            {
                case (uint)ASSISTANT_RESULT.ASS_GR_OPEN_BANK_SUCCEED: //ASS_GR_OPEN_BANK_SUCCEED 打开银行成功
                    {
                        // Opening the bank only writes a log line here and raises no event.
                        Debug.LogError("11111111111111111111");

                        break;
                    }
                case (uint)ASSISTANT_RESULT.ASS_GR_CHECK_IN: //MSG_GR_Check 银行存款成功
                    {
                        MSG_GR_Check node = new MSG_GR_Check();
                        // The fresh instance only supplies the target type. BytesToStruct returns
                        // the decoded object, which replaces it.
                        node = (MSG_GR_Check)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        BankCheckOutIn_Event mEvent = new BankCheckOutIn_Event(node);
                        EventCenter.Instance.TriggerEvent(mEvent);
                        break;
                    }
                case (uint)ASSISTANT_RESULT.ASS_GR_CHECK_OUT: //MSG_GR_Check 银行取款成功
                    {
                        MSG_GR_Check node = new MSG_GR_Check();
                        node = (MSG_GR_Check)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        BankCheckOutIn_Event mEvent = new BankCheckOutIn_Event(node);
                        EventCenter.Instance.TriggerEvent(mEvent);
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// 处理游戏协议
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bAssistantID"></param>
        void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            // Compares the assistant ID with values from two enums, YY_C_S_UserCount and
            // CowCow_SUB_S. An ID that matches no case is ignored, because the switch has no
            // default branch.
            switch (bAssistantID)
            {
                case (int)YY_C_S_UserCount.ASS_GR_NOTE_SUCCESS: //玩家自己赢得钱
                    {
                        // A note-success message is accepted and nothing is raised.
                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_AMDIN_COMMAND: //管理员控制返回
                    {
                        // This case and the SUB_S_ADMIN case both decode DENG_DAI and raise
                        // DENG_DAI_Event. Subscribers therefore cannot tell the two IDs apart.
                        DENG_DAI node = new DENG_DAI();
                        node = (DENG_DAI)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        DENG_DAI_Event gEvent = new DENG_DAI_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);

                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_GAME_START: //游戏开始
                    {
                        // Decodes the BEGIN_DATA payload for a game start and raises it as
                        // BEGIN_DATA_Event.
                        BEGIN_DATA node = new BEGIN_DATA();
                        node = (BEGIN_DATA)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        BEGIN_DATA_Event gEvent = new BEGIN_DATA_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);

                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_SUPER_USER: //判断是不是超端玩家
                    {
                        // Decodes the TagSuperUser payload and raises it as TagSuperUser_Event.
                        TagSuperUser node = new TagSuperUser();
                        node = (TagSuperUser)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagSuperUser_Event gEvent = new TagSuperUser_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_SEND_CARD: //发牌
                    {
                        KAI_PAI node = new KAI_PAI();
                        // SUB_S_SEND_CARD is decoded as KAI_PAI and raised as KAI_PAI_Event.
                        node = (KAI_PAI)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        KAI_PAI_Event gEvent = new KAI_PAI_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);

                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_SEND_CARD_RESULT: //结果
                    {
                        tagResult node = new tagResult();
                        // SUB_S_SEND_CARD_RESULT is decoded as tagResult and raised as
                        // tagResult_Event.
                        node = (tagResult)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        tagResult_Event gEvent = new tagResult_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_RANK_NT: //申请庄家返回
                    {
                        SHANG_ZHUANG node = new SHANG_ZHUANG();
                        node = (SHANG_ZHUANG)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        SHANG_ZHUANG_Event gEvent = new SHANG_ZHUANG_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);

                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_SET_RESULT: //超端控制结果
                    {
                        TagSuperSet node = new TagSuperSet();
                        node = (TagSuperSet)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagSuperSet_Event gEvent = new TagSuperSet_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                        break;
                    }
#region 下注
                case (int)CowCow_SUB_S.SUB_S_ADMIN: //管理员控制返回
                    {
                        // Handled exactly like SUB_S_AMDIN_COMMAND above.
                        DENG_DAI node = new DENG_DAI();
                        node = (DENG_DAI)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        DENG_DAI_Event gEvent = new DENG_DAI_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);

                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_PLAY_BET: //下注(会发送两次   1次是自己的.1次是别人的)
                    {
                        TagXiaZhu node = new TagXiaZhu();
                        // Every arriving bet message raises its own TagXiaZhu_Event with data
                        // filled and data_new left at its default.
                        node = (TagXiaZhu)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagXiaZhu_Event gEvent = new TagXiaZhu_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_PLAY_BET_FAIL: //下注失败
                    {
                        C_S_UserNoteResult_Error node = new C_S_UserNoteResult_Error();
                        // Uses the C_S_UserNoteResult_Error constructor, so data_new is filled and
                        // data keeps its default. Handlers see DataEventID.XiaZhu in both cases.
                        node = (C_S_UserNoteResult_Error)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagXiaZhu_Event gEvent = new TagXiaZhu_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);

                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_MONEY_AWARD: //跑马灯结果
                    {
                        AwardInfo node = new AwardInfo();
                        // Decodes the AwardInfo payload and raises it as AwardInfo_Event.
                        node = (AwardInfo)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        AwardInfo_Event gEvent = new AwardInfo_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                        break;
                    }
				case (int)CowCow_SUB_S.SUB_S_CHANGE_BANKER: //定庄
					{
						// 玩家不在坐庄 丢骰子
						CHANGE_NT_Event mEvent = new CHANGE_NT_Event();
						// No payload is decoded, so this message carries no data to subscribers.
						EventCenter.Instance.TriggerEvent(mEvent);
						break;
					}
                case (int)CowCow_SUB_S.SUB_S_SEND_CARD_POSITION: //扑克的位置
                    {
                        // The position message is accepted but not decoded. The position value
                        // reaches listeners through SUB_S_SEND_CARD_FINISH instead.
                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_SEND_CARD_FINISH: // 发牌完成  显示牌
                    {
						int value = 0;
						// Decodes the payload as a single int by passing int's type to
						// BytesToStruct and unboxing the result.
						value = (int)HNNetToolKit.Instance.BytesToStruct(data, value.GetType());
						// 发牌位置
						SEND_CARD_POSITION_Event mEvent = new SEND_CARD_POSITION_Event(value);
						EventCenter.Instance.TriggerEvent(mEvent);
                        break;
                    }
                case (int)CowCow_SUB_S.SUB_S_GAME_END: //最终结果
                    {
                        // The game-end message is accepted and nothing is raised.
                        break;
                    }
                case (int)YY_C_S_UserCount.ASS_GR_OPEN_BANK_SUCCEED: //打开银行
                    {
                        // Only logs, matching the ASS_GR_OPEN_BANK_SUCCEED case in
                        // ProcessBankLogic.
                        Debug.LogError("11111111111111111111");
                        break;
                    }
#endregion
            }
        }

        //初始化游戏状态
        public void InitGameState(byte[] data)
        {
            // GameStatus decides which snapshot struct the bytes hold. Every branch calls
            // AssertSize with data.Length before decoding and returns with no event if that check
            // fails. A state not listed here raises nothing.
            switch ((GameState)GameStatus)
            {
                case GameState.GS_FREE:
                case GameState.GS_WAIT_NEXT:
                case GameState.GS_WAIT_SETGAME:
                case GameState.GS_WAIT_AGREE:
                    {
                        TagGameStation_Base node = new TagGameStation_Base();
                        // If the size check fails, BytesToStruct is never called, and listeners
                        // get no initial state for this connection.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            return;
                        }
                        node = (TagGameStation_Base)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagGameStation_Base_Event gEvent = new TagGameStation_Base_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                    }
                    break;
                case GameState.GS_BET: // 游戏下注状态
                    {
                        TagGameStation_Bet node = new TagGameStation_Bet();
                        // Logs the received byte count next to ObjectSize for the expected struct,
                        // so a size mismatch shows up before AssertSize rejects the data.
                        Debug.LogError("222(1)==" + data.Length + "   (2)==" + HNNetToolKit.Instance.ObjectSize(node.GetType()));
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            return;
                        }
                        node = (TagGameStation_Bet)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagGameStation_Bet_Event gEvent = new TagGameStation_Bet_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                    }
                    break;
                case GameState.GS_SEND_CARD: // 游戏开牌
                    {
                        TagGameStation_OpenCard node = new TagGameStation_OpenCard();
                        // Same logging pattern as the GS_BET branch, here with the
                        // TagGameStation_OpenCard size.
                        Debug.LogError("333(1)==" + data.Length + "   (2)==" + HNNetToolKit.Instance.ObjectSize(node.GetType()));
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            return;
                        }
                        node = (TagGameStation_OpenCard)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagGameStation_OpenCard_Event gEvent = new TagGameStation_OpenCard_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                    }
                    break;
                case GameState.GS_PLAY_GAME: // 游戏开牌
                    {
                        TagGameStation_ShowResult node = new TagGameStation_ShowResult();
                        // GS_PLAY_GAME is decoded as TagGameStation_ShowResult, unlike
                        // GS_SEND_CARD just above.
                        Debug.LogError("444(1)==" + data.Length + "   (2)==" + HNNetToolKit.Instance.ObjectSize(node.GetType()));
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, node.GetType()))
                        {
                            return;
                        }
                        node = (TagGameStation_ShowResult)HNNetToolKit.Instance.BytesToStruct(data, node.GetType());
                        TagGameStation_ShowResult_Event gEvent = new TagGameStation_ShowResult_Event(node);
                        EventCenter.Instance.TriggerEvent(gEvent);
                    }
                    break;
            }
        }

        public void SuperSet(TagSuperSet node)
        {
            // Game requests use the two-argument SendData with only a ProtocolID and the struct to
            // serialise.
            SendData(ProtocolID.ASS_SUPER_SET, node);
        }

        public void ApplyToRanker(SHANG_ZHUANG node)
        {
            SendData(ProtocolID.ASS_SHANG_ZHUANG, node);
        }

        public void PlayerBet(TagXiaZhu node)
        {
            SendData(ProtocolID.ASS_XIA_ZHU, node);
        }

        public void OpenBank(MSG_GR_OpenBank node)
        {
            // The bank requests use the three-argument SendData overload with 107u as the first
            // argument. The outcome comes back through dealGameBankResp and ProcessBankLogic.
            SendData(107u, ProtocolID.C_S_OPEN_BANK, node);
        }

        public void CheckIn(MSG_GR_CheckIn node)
        {
            // Deposit request. A reply of ASS_GR_CHECK_IN raises BankCheckOutIn_Event.
            SendData(107u, ProtocolID.C_S_CHECK_IN, node);
        }

        public void CheckOut(MSG_GR_CheckOut node)
        {
            // Withdrawal request. A reply of ASS_GR_CHECK_OUT raises the same BankCheckOutIn_Event
            // as a deposit.
            SendData(107u, ProtocolID.C_S_CHECK_OUT, node);
        }
    }
}
