/*
 * Holds game timing, betting limits, the banker list, UI toggles and message text as public fields
 * on one shared instance reached through Singleton<GameConfig>.GetInstance. Other classes read and
 * write the fields directly; for example, DownUIController flips isKai and sets iChouMaType. The
 * instance therefore carries state between them with no checks or change notifications.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HundredBeef
{
    public class GameConfig : Singleton<GameConfig>
    {
        #region 公共属性
        /// <summary>
        ///	送牌坐标
        /// </summary>
        public int iSendCardPosition;

        /// <summary>
        /// 牌的数值
        /// </summary>
        public byte[] bCardShapeBase;

        /// <summary>
        /// 最大客户端座位号
        /// </summary>
        public byte bMaxBase;
        #endregion

        public int iXiaZhuTime;
        public int iKaiPaiTime;
        public int iFreeTime;
        /// <summary>
        /// Only iJieSuanTime has a preset value; the other three times stay 0 until they are
        /// assigned.
        /// </summary>
        public int iJieSuanTime = 5;
        public long i64ShangZhuangLimit;
        public long i64MaxNote;
        public long[] i64RectNoteMax;
        public long[] i64ChoumaValue;
        public short[] ZhuangList = new short[362];
        /// <summary>
        /// Starts at -1, so it matches no list index until it is assigned.
        /// </summary>
        public int iNowZhuang = -1;
        public int iChouMaType;
        /// <summary>
        /// Because this starts true, the first DownUIController toggle switches it to false.
        /// </summary>
        public bool isKai = true;
        public bool isblKai = true;

        public long iZhongZhu;
        public long SelfZongXiaZhu;

        /// <summary>
        /// The {0} placeholder takes the amount when this text is formatted.
        /// </summary>
        public string shangZhuangMoneyLos = "玩家申请上庄最少{0}金币";
        public string nextXiaZuang = "您当前正在庄上，下局开始前自动下庄！";






        /// <summary>
        /// 游戏当前状态
        /// </summary>
        public int iState;

        /// <summary>
        /// 超级客户端设置胜负状态
        /// </summary>
        public int[] supersWin = new int[4];

        /// <summary>
        /// 存储展示的牌,闲1、闲2、闲3······庄1、庄2、庄3！
        /// </summary>
        public Dictionary<int, Transform> paiAllShow = new Dictionary<int, Transform>();

        /// <summary>
        /// 是否自动下注
        /// </summary>
        public bool isShieldAiXiaZhu;
        public bool isBeginFanPai;

        /// <summary>
        /// 当前游戏账户金额
        /// </summary>
        public long currentMoneyRoom;

        /// <summary>
        /// 银行里的金额
        /// </summary>
        public long currentMoneyBank;


        public bool isCanShowBetMuch;

        public string superSetSuc = "设置成功！";
        public string superSetFail = "设置失败！";

        public string superToSet = "请设置.....";
    }
}
