/*
 * Declares the wire layouts for the weekly jackpot ranking messages. MSG_GP_SC_HandSelData reads a
 * status byte first. Only when that byte is 0 does it read a fixed header followed by a packed
 * array of HandSelRankItemData records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Common;
using UnityEngine;

namespace RewardsInterface.HandselRank.HandselProtocol
{
    /// <summary>
    /// 周周乐item子项
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class HandSelRankItemData
    {
        /// <summary>
        /// Pack = 1 with sequential layout makes each record 53 bytes: 4+1+4+4+8 bytes of scalars
        /// in this field order plus the 32-byte name. This private field therefore still uses its
        /// four bytes.
        /// </summary>
        private int iUserID;
        public byte cRankIndex;
        public int iJackpotCount;
        public int iLogoID;
        public long i64Money;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;
    }


    public class MSG_GP_SC_State
    {
        // ReSharper disable once InconsistentNaming
        public byte cStatus;

// ReSharper disable once InconsistentNaming
        public byte cGetReward; // 是否可以领取 0 表示未开放 1 表示可以领取 3 已经领取
    }


    public class MSG_GP_SC_HandSelData : PackageReader
    {
        // 活动状态
        public byte cStatus;
        public int iGameID;
        public int iJkTimes;
        public byte cSelfRank;
        public byte cCanGetReward;
        public int iItemCount;
        public List<HandSelRankItemData> _Items;
        
        // 活动是否为开启状态
        public bool Opened
        {
            // Status 0 means open, and it is also the only status for which Read parses anything
            // beyond the first byte.
            get { return cStatus == 0; }
        }

        public bool CanReward
        {
            get { return cCanGetReward == 1; }
        }

        public override void Read(CustomProtocolReader reader)
        {
            cStatus = reader.ReadByte();
            // 解析开启状态的数据
            if (cStatus == 0)
            {
                iGameID = reader.ReadInt32();
                iJkTimes = reader.ReadInt32();
                cSelfRank = reader.ReadByte();
                cCanGetReward = reader.ReadByte();
                // After the status byte, the header is 14 bytes (4+4+1+1+4), and ten items then
                // need 530 more bytes. _Items stays null when the count is zero or less, or when
                // the array read returns null.
                iItemCount = reader.ReadInt32();
                if (iItemCount > 0)
                {
                    HandSelRankItemData item = new HandSelRankItemData();
                    // The instance only supplies the Type that sets the marshalled record size.
                    _Items = reader.ReadStructArray<HandSelRankItemData>(iItemCount,item.GetType());
                }
            }
        }
        
    }

    public class MSG_GP_SC_HandSelReward : RewardReceived
    {
    }
    
}
