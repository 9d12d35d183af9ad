/*
 * Gives the RALNEVO game's notify and request names the protocol ids from RALNEVO_ProtocolID, so
 * handlers can switch on BH_NOTIFY values. Several names share one id: EC_GM_C_BEGIN_BET and
 * EC_GM_S_NOTIFY_BETRESULT are both ASS_XIA_ZHU, and both AUTOBET entries are BH_AUTO_BET, so one
 * id serves the client request and the server's answer.
 */
using System;

namespace RALNEVO
{
    /// <summary>
    /// 游戏消息ID (数值取自 RALNEVO_ProtocolID)
    /// </summary>
    public static class BaoHu
    {
        /// <summary>
        /// The uint base lets a member cast straight to the message id; C# allows duplicate values,
        /// and ToString on a shared value may give either name.
        /// </summary>
        public enum BH_NOTIFY : uint
        {
            EC_GM_S_NOTIFY_GAME_BET = RALNEVO_ProtocolID.ASS_GAME_BET,                      //下注阶段
            EC_GM_S_NOTIFY_GAME_CARD = RALNEVO_ProtocolID.ASS_KAI_PAI,                      //开牌
            EC_GM_S_NOTIFY_GAME_RESULT = RALNEVO_ProtocolID.ASS_RESULT,                     //结算
            EC_GM_S_NOTIFY_GAME_FREE = RALNEVO_ProtocolID.ASS_FREE_TIME,                    //空闲
            EC_GM_S_NOTIFY_NOZHUANG = RALNEVO_ProtocolID.ASS_WU_ZHUANG,                     //无庄
            EC_GM_C_BEGIN_BET = RALNEVO_ProtocolID.ASS_XIA_ZHU,                             //玩家下注
            EC_GM_S_NOTIFY_BETRESULT = RALNEVO_ProtocolID.ASS_XIA_ZHU,                      //下注成功
            EC_GM_S_NOTIFY_BETERROR = RALNEVO_ProtocolID.S_C_XIA_ZHU_RESULT_ERROR,          //下注失败
            EC_GM_S_NOTIFY_SHANGZHUANG = RALNEVO_ProtocolID.ASS_SHANG_ZHUANG,               //上庄
            EC_GM_S_NOTIFY_ZHUANG_CHANGE = RALNEVO_ProtocolID.S_C_CHANGE_NT,                //换庄
            EC_GM_S_NOTIFY_USERIN = RALNEVO_ProtocolID.ASS_SC_PLAYER_JOIN,                  //玩家加入
            EC_GM_S_NOTIFY_LISTMONEY = RALNEVO_ProtocolID.ASS_SC_UPDATE_MONEY,              //玩家分数更新
            EC_GM_C_NOTIFY_AUTOBET = RALNEVO_ProtocolID.BH_AUTO_BET,                        //自动下注
            EC_GM_S_NOTIFY_AUTOBET = RALNEVO_ProtocolID.BH_AUTO_BET,                        //自动下注
            EC_GM_S_NOTIFY_ROBOT_SHANG_ZHUANG = RALNEVO_ProtocolID.ASS_SC_CHANGE_ROBOT_ZHUANG,   //机器人换庄
            EC_GM_S_NOTIFY_ROBOT_UPDATE_MONEY = RALNEVO_ProtocolID.ASS_SC_UPDATE_ROBOT_MONEY,   //更新机器人钱
        }
    }
}
