/*
 * Defines the message IDs and the fixed-layout structs exchanged with the game server. Each struct
 * is laid out sequentially with 1-byte packing and fixed-size ByValArray fields, so field order,
 * types and array lengths together make up the wire format. The init methods allocate the arrays
 * at their declared sizes; a default-constructed struct holds null arrays. PlayerData sends
 * T_CS_BetPackage with ASS_XIAZHU.
 */
using System;
using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// jungle
    /// </summary>
    public class ProtocolDefine
    {
        public const uint ASS_GAME_STATION = 2;                 //场景消息
        public const uint ASS_BEGIN = 55;
        public const uint ASS_XIAZHU = 56;
        public const uint ASS_XIAZHU_RESULT = 57;
        public const uint ASS_PLAY_GAME = 58;                   //开始游戏
        public const uint ASS_NEWTURN_START = 59;                //启动轮盘
        public const uint ASS_EXCHANGE = 60;                     //换取筹码
        public const uint ASS_EXCHANGE_RESULT = 61;              //兑换结果
        public const uint ASS_S_C_ISSUPER = 62;                  //通知客户端具有超控权限
        public const uint T_C_S_SUPERCONTROL = 63;               //发送超控请求
        public const uint T_S_C_SUPERCONTROL_RES = 64;           //广播超控结果
        public const uint S_C_COLLECTBET = 65;
        public const uint S_C_CHANGE_MULTIPLY = 66;
        public const uint C_S_SET_JACKPOTS = 67;
        /// <summary>
        /// Declared as int while most of the IDs are uint.
        /// </summary>
        public const int C_S_GET_USER_BET_MONEY = 68;
        public const uint C_S_GET_ALL_INFOR = 69;         //新的协议获取所有活着的玩家信息

        public const int ASS_XIAZHU_RESULT_ERROR = 70;
        

        /// <summary>
        /// These result IDs are their request IDs plus 100, so 67, 68 and 69 map to 167, 168 and
        /// 169.
        /// </summary>
        public const int S_C_SET_JACKPOTS_RESULT= 167;
        public const int S_C_GET_USER_BET_MONEY_RESULT = 168;
        public const uint C_S_GET_ALL_INFOR_RESULT = 169;  //新的协议获取所有活着的玩家信息结果

    }

    /// <summary>
    /// 历史记录
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct THistory
    {
        public byte byHistoryPic;			//历史记录图片编号 动物 颜色 都从0开始
        public byte byMultiple;				//该图片对应的赔率
        public byte byChildStep;//要播放的动画
        /// <summary>
        /// Resets the picture and multiple bytes; byChildStep keeps its value.
        /// </summary>
        public void init()
        {
           byHistoryPic=0;
           byMultiple=0;
        }
        //复制结构体时使用深拷贝
        public void clone(THistory t)
        {
            this.byHistoryPic = t.byHistoryPic;
            this.byMultiple = t.byMultiple;
            this.byChildStep = t.byChildStep;
        }
    }

    /// <summary>
    /// 客户端中奖结果
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_Client_Result
    {
        /// <summary>
        /// Four single bytes followed by two 24-byte arrays, 52 bytes in all when marshaled.
        /// </summary>
        public byte Index;
        public byte FingerPosition;
        public byte AnimalType;//保存动物类型
        public byte ColorType;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] AnimalOrder;//动物实际结算顺序
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] ColorOrder;//颜色实际结算顺序

        /// <summary>
        /// Must run before SetAnimalOrder or SetColorOrder, which copy into the 24-byte arrays it
        /// allocates.
        /// </summary>
        public void Init()
        {
            Index = 0;
            FingerPosition = 0;
            AnimalType = 0;
            ColorType = 0;
            AnimalOrder = new byte[24];
            ColorOrder = new byte[24];
        }
        public void SetAnimalOrder(byte[] ao)
        {
            // Input of any length other than 24 is logged and ignored, leaving the previous order
            // in place.
            if (ao.Length != 24)
            {
                HNLogger.ErrorInfo("error-->T_Client_Result-->SetAnimalOrder-->ao.Length!=24--->ao.Length:" + ao.Length);
                return;
            }
            Array.Copy(ao, AnimalOrder, ao.Length);
        }
        public void SetColorOrder(byte[] co)
        {
            // Follows the same 24-entry rule as SetAnimalOrder.
            if (co.Length != 24)
            {
                HNLogger.ErrorInfo("error-->T_Client_Result-->SetAnimalOrder-->co.Length!=24--->co.Length:" + co.Length);
                return;
            }
            Array.Copy(co, ColorOrder, co.Length);
        }
    }

    /// <summary>
    /// 游戏结束计算返回
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_SC_GameFinishResult
    {
        //各区域中奖得分
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] byColor;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] byAnimal;

        /// <summary>
        /// Point is one byte and the four money fields are 8-byte longs; with Pack = 1 no padding
        /// is added, so after the two 24-byte arrays the struct marshals to 24 + 24 + 1 + 32 = 81
        /// bytes.
        /// </summary>
        public byte Point;//指针停的位置
        public long i64dWinMoney;//赢分
        public long i64dNoteMoney;                //该玩家下注额
        public long iOwerNote;                //该玩家当局下注额
        public long iOwerMoney;               //当前玩家分数

        public void clone(T_SC_GameFinishResult other)
        {
            // Allocates new arrays sized from other, so the copy shares no array with the source;
            // other's arrays must be non-null.
            this.byColor = new byte[other.byColor.Length];
            Array.Copy(other.byColor, this.byColor, other.byColor.Length);
            this.byAnimal = new byte[other.byAnimal.Length];
            Array.Copy(other.byAnimal, this.byAnimal, other.byColor.Length);
            this.i64dWinMoney = other.i64dWinMoney;
            this.i64dNoteMoney = other.i64dNoteMoney;
            this.iOwerNote = other.iOwerNote;
            this.iOwerMoney = other.iOwerMoney;

        }
    }

   
    /// <summary>
    /// 游戏玩家兑换筹码
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_CSC_Exchange
    {
        /// <summary>
        /// A single long, so the packed struct is 8 bytes.
        /// </summary>
        public long iNote;        //玩家需要兑换的筹码
        public void init()
        {
            iNote = 0;
        }
    }

    /// <summary>
    /// 玩家兑换结果
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_CSC_Exchange_Result 
    {
        public long CurruntChip;      //兑换后拥有的筹码
        public long CurruntGold;      //兑换后剩余的金币
        public void init() {
            CurruntGold = 0;
            CurruntChip = 0;
        }
    }

    /// <summary>
    /// Has the same two fields as T_CSC_Exchange_Result in reverse order; with sequential layout,
    /// that order changes the byte layout.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_CSC_UpdateMoney 
    {
        public long CurruntGold;
        public long CurruntChip;
        public void init() {
            CurruntGold = 0;
            CurruntChip = 0;
        }

    }
    /// <summary>
    /// 结算期间是否还可以下注
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    struct T_SC_NoticBetMsg 
    {
        public byte byDesk;         //是1否0
        public void init() {
            byDesk = 0;
        }
    }

    /// <summary>
    /// 玩家下注包
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_CS_BetPackage
    {
        /// <summary>
        /// Thirteen ints, 52 bytes when marshaled; PlayerData uses the last entry as the running
        /// total of the others.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 13)]
        public int[] iBetArea;//玩家此轮下注的筹码数各区域各有多少
        public void init()
        {
           // init is needed before use, and PlayerData calls it every time it creates a package.
           iBetArea = new int[13];
        }
        
    }

    /// <summary>
    /// 服务器下注返回
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_SC_BetPackageResult 
    {
        //返回每个区域下注情况
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 13)]
        public int[] iBetArea;

        /// <summary>
        /// Sequential packing places this int after the 13 ints of iBetArea, at byte offset 52.
        /// </summary>
        public int iOwerRestBet;
        public void init() {
            iOwerRestBet = 0;
            iBetArea = new int[13];
        }
    }


    /// <summary>
    /// 游戏场景
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_SC_GameStation
    {
        public byte byGameStation;//游戏状态
        public void init()
        {
            byGameStation = 0;
        }
    }

    /// <summary>
    /// 超控动物结构体（服务器跟客户端数据交换）
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct T_SC_chaoduankongzhi
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] byArea;

        /// <summary>
        /// Fills every one of the 12 slots with 255 instead of leaving the default 0.
        /// </summary>
        public void init()
        {
            byArea = new byte[12];
            for (int i = 0; i < 12; i++)
            {
                byArea[i] = 255;
            }
        }
    }
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct C_S_SuperControlData
    {
        //表示此次选择动物为子
        public byte byChildStep;

        //表示选择颜色或动物其值为0表示颜色1表示动物
        public byte bySelectAnimalOrColor;
        //存储12动物受向
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] byArea;

        /// <summary>
        /// Only byArea is set, to twelve 255 entries; byChildStep and bySelectAnimalOrColor keep
        /// their values.
        /// </summary>
        public void Init()
        {
            byArea = new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 };
        }
    }
}
