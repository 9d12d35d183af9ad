/*
 * Defines the mail data types: three hall events that carry mail data through the event system,
 * and EmailItem, which is built from a received entry. It also defines sequential Pack = 1 classes
 * whose field order and fixed array sizes set the byte layout that BytesToStruct reads from
 * packets. Each event reports its id through EventType and the same id as text through ToSring.
 */
using Common;
using EventHandleModel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 邮件初始化消息
    /// </summary>
    public class MailInitEvent : IDestroy, IEvent
    {
        /// <summary>
        /// Filled by EmailContent with the entries gathered so far when the count packet arrives.
        /// </summary>
        public List<EmailItem> mailList = new List<EmailItem>();

        public Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Hall_MailInit_Event;
            }
        }

        /// <summary>
        /// Has no work to do, since the event holds only managed references.
        /// </summary>
        public void DestroySelf()
        {
            ;
        }

        public string ToSring()
        {
            return HallEvent.HNHallEventID.Hall_MailInit_Event.ToString();
        }
    }

    public class MailReadEvent : IDestroy, IEvent
    {
        /// <summary>
        /// The parsed reward reply, so listeners know which mail was claimed and what it paid.
        /// </summary>
        public MSG_SC_MailReward reward;

        public Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Hall_MailRead_Event;
            }
        }

        public void DestroySelf()
        {
            ;
        }

        public string ToSring()
        {
            return HallEvent.HNHallEventID.Hall_MailRead_Event.ToString();
        }
    }

    public class MailNullEvent : IDestroy, IEvent
    {
        public MSG_SC_MailReward reward;

        public Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.Hall_MailNull_Event;
            }
        }

        public void DestroySelf()
        {
            ;
        }

        public string ToSring()
        {
            return HallEvent.HNHallEventID.Hall_MailNull_Event.ToString();
        }
    }

    /// <summary>
    /// 邮件条目
    /// </summary>
    public class EmailItem : IComparable<EmailItem>
    {
        /// <summary>
        /// Converts the packet struct: the sbyte title and content arrays become strings, and the
        /// int hasRead becomes a bool that is true for any nonzero value.
        /// </summary>
        public EmailItem(MSG_SC_MailEntity data)
        {
            mailId = data.mailId;
            title = Tools.HNNetToolKit.Instance.SbyteArrayToString(data.title);
  
            content = Tools.HNNetToolKit.Instance.SbyteArrayToString(data.content);
            mailType = data.mailType;
            mailIcon = data.mailIcon;
            rewardItemId1 = data.rewardItemId1;
            rewardItemCount1 = data.rewardItemCount1;
            rewardItemId2 = data.rewardItemId2;
            rewardItemCount2 = data.rewardItemCount2;
            hasRead = data.hasRead == 0 ? false : true;
            time = data.time;
    }

        public int mailId;
        public string title;
        public string content;
        public int mailType;
        public int mailIcon;
        public int rewardItemId1;
        public int rewardItemCount1;
        public int rewardItemId2;
        public int rewardItemCount2;
        public bool hasRead;
        public long time;

        /// <summary>
        /// Orders by time, with a null other sorting first. For example, times 100 and 40 give 60,
        /// so this item sorts after the other.
        /// </summary>
        public int CompareTo(EmailItem other)
        {
            if (other == null)
            {
                return 1;
            }

            return (int)(this.time - other.time);
        }
    }


    /// <summary>
    /// 邮件条目
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_SC_MailEntity
    {
        /// <summary>
        /// With Pack = 1 the layout is 4 + 48 + 100 + 7 × 4 + 8 = 188 bytes; EmailContent's
        /// AssertSize check is given this type.
        /// </summary>
        public int mailId;
        /// <summary>
        /// ByValArray with SizeConst places the title inline as exactly 48 bytes; the fields must
        /// stay in this order for the bytes to line up.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public sbyte[] title;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public sbyte[] content;
        public int mailType;
        public int mailIcon;
        public int rewardItemId1;
        public int rewardItemCount1;
        public int rewardItemId2;
        public int rewardItemCount2;
        public int hasRead;
        public long time;
    }

    //邮件领取
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_SC_MailReward
    {
        /// <summary>
        /// The layout totals 40 bytes, and the field order must follow the reply packet.
        /// </summary>
        public int errorCode;
        public int mailId;
        public long gold;
        public long diamond;
        public int itemId1;
        public int itemId2;
        public int count1;
        public int count2;
    }

    //邮件
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MailProtocol
    {
        /// <summary>
        /// Two single-byte type fields, two ints, then fixed arrays: 1 + 1 + 4 + 4 + 128 + 36 + 64
        /// = 238 bytes.
        /// </summary>
        public Byte mail_type;
        public Byte operat_type;
        public Int32 id;
        public Int32 timeStamp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public SByte[] content;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public SByte[] title;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public SByte[] extra;
    }

    /// <summary>
    /// 请求删除邮件数据包
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class CS_MAIL_OPERAT
    {
        /// <summary>
        /// Packs to 5 bytes: a 4-byte id followed by one operation byte.
        /// </summary>
        private int id;                         // 邮件ID
        private Byte operat_type;               // 操作类型
    }

    /// <summary>
    /// 邮件操作返回数据包
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class SC_MAIL_OPERAT
    {
        /// <summary>
        /// Also 5 bytes: a 4-byte id, then success as a single byte.
        /// </summary>
        private int id;                         // 邮件ID
        private Byte success;
    }
}
