/*
 * Message classes for the handsel rank activity. Each one reads its fields in a fixed order from a
 * packet's byte data, and those with ToByteStream write fields into a byte array. Reads go through
 * out_Reader and writes through out_Writer, which nested classes use without an instance, so both
 * are static members of HandselProtocol shared by every message. Each parse and each write starts
 * by setting that shared object's buffer, so one message has to finish before the next begins.
 */
using System.Collections.Generic;
using System.Linq;
using Tools;
using Common;

namespace RewardsInterface.HandselRank
{
    public partial class HandselProtocol
    {
        #region RankItem
        /// <summary>
        /// 礼金排行榜消息
        /// </summary>
        public class HandSelRankItemData
        {
            public HandSelRankItemData(IProtocol package)
            {
                // Reads an int32 logo id, an int64 money value, 32 bytes of name, and then one
                // byte of rank.
                var buf = package.GetData();
                out_Reader.ResponseData = buf;
                this.iLogoID = out_Reader.ReadInt32();
                this.i64Money = out_Reader.ReadInt64();
                this.szName = out_Reader.ReadSBytes(32);
                this.cRankIndex = out_Reader.ReadByte();
            }

            public HandSelRankItemData()
            {
            }

            // id
            public int iLogoID;
            // 账号 32bit 
            public sbyte[] szName;
            // 收益
            public long i64Money;
            // 排行
            public byte cRankIndex;
            /// <summary>
            /// 写buffer
            /// </summary>
            /// <param name="out_buf"></param>
            public void ToByteStream(ref byte[] out_buf)
            {
                // Writes the logo id, the 32-byte name, the money value and the rank, in that
                // order.
                out_Writer.Init(80);
                out_Writer.WriteInt32(this.iLogoID);
                out_Writer.WriteSBytes(this.szName, 32);
                out_Writer.WriteInt64(this.i64Money);
                out_Writer.WriteCByte(this.cRankIndex);
                out_buf = out_Writer.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// 礼金数据 得到礼金，更新礼金数据，领取礼金条件
        /// </summary>
        public partial class MSG_GP_SC_HandSelData
        {
            public MSG_GP_SC_HandSelData(IProtocol package)
            {
                ReadFromProtocol(package);
            }

            public MSG_GP_SC_HandSelData()
            {

            }

            public int iGameID;
            public byte cSelfRank;
            public long lMoney;
            //Item 700字节 最大数量10
            public List<HandSelRankItemData> _Items;
            /// <summary>
            /// Count of rank entries that follow in the packet; ReadFromProtocol reads exactly this
            /// many items.
            /// </summary>
            public byte iItemCount;
            public sbyte cCanGetReward;
            public int iWeekCGSum;
            public int iPrizeID;
            public int iRoomID;
            public int iLockTime;
            /// <summary>
            /// HandselRankContent.OnRecvDataList treats a zero here as no data for that week and
            /// keeps what it already had.
            /// </summary>
            public long BeginTime;
            public long iPassTime;

            public int iJkTimes;

            /// <summary>
            /// Layout: game id, own rank, money, item count and items, reward flag, four int32
            /// fields, two int64 times, then iJkTimes.
            /// </summary>
            public void ReadFromProtocol(IProtocol package)
            {
                var buf = package.GetData();
                out_Reader.ResponseData = buf;

                iGameID = out_Reader.ReadInt32();
                cSelfRank = out_Reader.ReadByte();
                lMoney = out_Reader.ReadInt64();

                iItemCount = out_Reader.ReadByte();
                // The items sit between the count and the reward flag, so a wrong count shifts
                // every field read after it.
                _Items = out_Reader.ReadStructArray<HandSelRankItemData>(iItemCount, typeof(HandSelRankItemData));

                cCanGetReward = out_Reader.ReadSByte();
                iWeekCGSum = out_Reader.ReadInt32();
                iPrizeID = out_Reader.ReadInt32();
                iRoomID = out_Reader.ReadInt32();
                iLockTime = out_Reader.ReadInt32();
                BeginTime = out_Reader.ReadInt64();
                iPassTime = out_Reader.ReadInt64();
                iJkTimes = out_Reader.ReadInt32();
            }

            public void ToByteStream(ref byte[] out_buf)
            {
                out_Writer.Init(320);
                out_Writer.WriteInt32(iGameID);
                out_Writer.WriteCByte(cSelfRank);
                out_Writer.WriteInt64(lMoney);
                out_Writer.WriteCByte(iItemCount);
                // The loop is driven by iItemCount, not _Items.Count, so _Items needs at least
                // that many entries or indexing throws.
                if (iItemCount > 0)
                {
                    for (int i = 0; i < iItemCount; ++i)
                    {
                        // Each item is written to its own array by
                        // HandSelRankItemData.ToByteStream and then appended as raw bytes.
                        byte[] item = null;
                        _Items[i].ToByteStream(ref item);
                        out_Writer.WriteByteArray(item);
                    }
                }
                out_Writer.WriteCSByte(cCanGetReward);
                out_Writer.WriteInt32(iWeekCGSum);
                out_Writer.WriteInt32(iPrizeID);
                out_Writer.WriteInt32(iRoomID);
                out_Writer.WriteInt32(iLockTime);
                out_Writer.WriteInt64(BeginTime);
                out_Writer.WriteInt64(iPassTime);

                out_buf = out_Writer.ToArray();
            }
        }

        /// <summary>
        /// Status notification carrying a single signed byte;
        /// HandselRankContent.OnActivityStatusChange stores it as the activity status.
        /// </summary>
        public class MSG_GP_HandSelStatus
        {
            public sbyte cStatus;

            public bool ReadFromProtocol(IProtocol package)
            {
                var buf = package.GetData();
                out_Reader.ResponseData = buf;
                cStatus = out_Reader.ReadSByte();
                // The validity flag is read after cStatus is set, so the caller gets cStatus even
                // for a packet reported as invalid; HandselRankContent pushes its event only when
                // this returns true.
                return out_Reader.IsValidPackage;
            }
        }

        public sealed partial class MSG_GP_SC_HandSelRecvData
        {
            /// <summary>
            /// Both weeks start as empty instances rather than null, so OnRecvDataList can test
            /// BeginTime directly.
            /// </summary>
            public MSG_GP_SC_HandSelData _CurrentWeekData = new MSG_GP_SC_HandSelData();
            public MSG_GP_SC_HandSelData _LastWeekData = new MSG_GP_SC_HandSelData();
        }

        /// <summary>
        /// Request for rank data. SendDataList fills iPassTime with whole seconds since a fixed
        /// reference date, while SendPreRank leaves both fields at zero.
        /// </summary>
        public sealed class MSG_GP_CS_HandselData
        {
            public sbyte CanGetRelateData;
            public int iPassTime;

            public void ReadFromProtocol(IProtocol package)
            {
                var buf = package.GetData();
                out_Reader.ResponseData = buf;
                CanGetRelateData = out_Reader.ReadSByte();
                iPassTime = out_Reader.ReadInt32();
            }

            public void ToByteStream(ref byte[] out_buf)
            {
                out_Writer.Init(6);
                out_Writer.WriteCSByte(CanGetRelateData);
                out_Writer.WriteInt32(iPassTime);

                out_buf = out_Writer.ToArray();
            }
        }

        /// <summary>
        /// Reward-claim request; SendReceivedReward sends both fields as zero.
        /// </summary>
        public sealed class MSG_GP_CS_HandselReward
        {
            public int RankNumber;
            public int iGameID;

            public void ReadFromProtocol(IProtocol package)
            {
                var buf = package.GetData();
                out_Reader.ResponseData = buf;
                RankNumber = out_Reader.ReadInt32();
                iGameID = out_Reader.ReadInt32();
            }

            public void ToByteStream(ref byte[] out_buf)
            {
                out_Writer.Init(3);
                out_Writer.WriteInt32(RankNumber);
                out_Writer.WriteInt32(iGameID);//CMD_GP_HandSel_JoinInfo.iGameID
                out_buf = out_Writer.ToArray();
            }
        }
    }
}
