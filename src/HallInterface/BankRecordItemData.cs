/*
 * Holds one bank record naming the player who made the transfer and the player who receives it,
 * with the amount and time, each behind a plain get/set property.
 */
using UnityEngine;
using System;

namespace HallInterface
{
    /// <summary>
    /// As a struct, assigning a record copies its fields, so setting a property on a copy leaves
    /// the original unchanged.
    /// </summary>
    public struct BankRecordItemData
    {
        #region 字段
        private int Index;//记录序号 
        private string presentPlayerName; //操作玩家名字
        private uint presentPlayerID;//操作玩家ID
        private string recievePlayerName;//代领取玩家名称
        private uint recievePlayerID;//代领取玩家ID
        /// <summary>
        /// Signed and unchecked, so any value, including negatives, is stored as given.
        /// </summary>
        private long money;//钱数
        private DateData date;//操作时间
        #endregion

        #region 属性
        /// <summary>
        /// Setters here and below store values as given, with no validation.
        /// </summary>
        public int _index
        {
            get { return Index; }
            set { Index = value; }
        }
        public string _presentPlayerName
        {
            get { return presentPlayerName; }
            set { presentPlayerName = value; }
        }
        public uint _presentPlayerID
        {
            get { return presentPlayerID; }
            set { presentPlayerID = value; }
        }
        public string _recievePlayerName
        {
            get { return recievePlayerName; }
            set { recievePlayerName = value; }
        }
        public uint _recievePlayerID
        {
            get { return recievePlayerID; }
            set { recievePlayerID = value; }
        }
        public long _money
        {
            get { return money; }
            set { money = value; }
        }
        public DateData _date
        {
            get { return date; }
            set { date = value; }
        }
        #endregion
    }

}
