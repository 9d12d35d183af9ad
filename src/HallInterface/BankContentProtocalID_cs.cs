/*
 * Wraps each decoded bank reply in an event object that BankContent raises for listeners. Every
 * class implements IEvent by returning a fixed HallEvent.HNHallEventID from EventType, and
 * IDestroy with an empty DestroySelf. Seven of the eleven keep the parsed reply struct in a public
 * data field; the rest carry a record list, a single record, a message string or nothing. ToSring
 * formats only the event id, never the payload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EventHandleModel;
using Common;

/// <summary>
/// 银行请求开始
/// </summary>
namespace HallInterface
{
    public class BankOpenResult : IDestroy, IEvent
    {
        /// <summary>
        /// By the time this event is pushed, BankContent has already copied the wallet and bank
        /// amounts into the user detail.
        /// </summary>
        public MSG_GP_SC_BankInfo data;
        public BankOpenResult(MSG_GP_SC_BankInfo _data)
        {

            data = _data;
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_Open_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_Open_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }

    public class BankSaveMoneyResult : IDestroy, IEvent
    {
        public MSG_GP_SC_BAMK_SAVE data;
        public BankSaveMoneyResult(MSG_GP_SC_BAMK_SAVE _data)
        {

            data = _data;
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_StoreMoneyResult_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_StoreMoneyResult_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }
    public class BankGetMoneyResult : IDestroy, IEvent
    {
        public MSG_GP_SC_BAMK_GET data;
        public BankGetMoneyResult(MSG_GP_SC_BAMK_GET _data)
        {

            data = _data;
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_DrawMoneyResult_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_DrawMoneyResult_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }


    public class BankChangePswResult : IDestroy, IEvent
    {
        /// <summary>
        /// Not parsed from the reply; BankContent passes a newly constructed struct, so its
        /// contents say nothing about the server's answer.
        /// </summary>
        public MSG_GP_SC_BANK_MD5PASS data;
        public BankChangePswResult(MSG_GP_SC_BANK_MD5PASS _data)
        {
           
            data = _data;
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_MondifyPSD_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_MondifyPSD_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }



    /// <summary>
    /// 账户详情查询
    /// </summary>
    public class BankPresentRecordResult : IDestroy, IEvent
    {

        /// <summary>
        /// Holds exactly PageCount entries, taken in order from the parsed record run.
        /// </summary>
        public List<MSG_GP_SC_BankTranRecord> list;
        public int TotalCount;
        public int PageCount;
        public int Page;
        public BankPresentRecordResult()
        {
        }
        public System.Enum EventType
        {
            get
            {
                // Shares Bank_DonateDetail_Event with NewBankPresentRecordResult, so listeners
                // have to tell the two apart by type.
                return HallEvent.HNHallEventID.Bank_DonateDetail_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_DonateDetail_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }
    public class NewBankPresentRecordResult : IDestroy, IEvent
    {

        public NEWMSG_GP_SC_BankTranRecord record;
        /// <summary>
        /// When true, record is null because BankContent sets only this flag for HandleCode 10.
        /// </summary>
        public bool noValue;
       
        public NewBankPresentRecordResult()
        {
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_DonateDetail_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_DonateDetail_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 转账
    /// </summary>
    public class BankPresentResult : IDestroy, IEvent
    {
        public MSG_GP_SC_BankTransfer data;
        public BankPresentResult(MSG_GP_SC_BankTransfer _data)
        {

            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_TransferResult_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_TransferResult_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 查询ID名字
    /// </summary>
    public class BankGetNameResult : IDestroy, IEvent
    {
        /// <summary>
        /// Delivered through EventCenter rather than ModuleContent, unlike the other bank events.
        /// </summary>
        public MSG_GP_SC_UserName data;
        public BankGetNameResult(MSG_GP_SC_UserName _data)
        {

            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Hall_GetUserNameByID_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Hall_GetUserNameByID_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }

    public class BankTransferLessResult : IDestroy, IEvent
    {

        /// <summary>
        /// Raised for both error codes 114 and 115, so this object alone doesn't say which of the
        /// two the server returned.
        /// </summary>
        public MSG_GP_SC_BankTransfer_Less data;

        public BankTransferLessResult(MSG_GP_SC_BankTransfer_Less _data)
        {

            data = _data;
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_TransferLess_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_TransferLess_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }


    public class BankErrorResult : IDestroy, IEvent
    {
        /// <summary>
        /// Display text chosen by BankContent from a fixed message per error code.
        /// </summary>
        public string data;
        public BankErrorResult(string _data)
        {

            data = _data;
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_Error_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_Error_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Carries no payload; the event type alone reports that the old password was wrong.
    /// </summary>
    public class BankErrorOldPswWrongResult : IDestroy, IEvent
    {

        public BankErrorOldPswWrongResult()
        {

          
        }
        public System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Bank_Error_OldPswWrong_Event;
            }
        }

        public virtual string ToSring()
        {
            string exp = string.Format("EventType:{0}", HallEvent.HNHallEventID.Bank_Error_OldPswWrong_Event.ToString());
            return exp;
        }

        public void DestroySelf()
        {
        }
    }

}
