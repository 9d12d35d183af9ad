using Baccarat_New;
using UnityEngine;

namespace Baccarat_New
{
    /// <summary>
    /// Members are numbered implicitly from 0. Inserting one shifts every later value, so anything
    /// keyed on the raw integer would then point at the wrong event.
    /// </summary>
    public enum BJL_EventID
    {
        //收到 Server 数据
        GameStation_Free,
        GameStation_Bet,
        GameStation_Deing,
        GameStation_Deal,
        GameStation_Settle,

        //状态切换
        Free, //空闲
        Bet, //下注
        UserBet,
        UserBetError,
        Deing, //摆牌可以点击
        Settle, //结算
        UserListChang, //玩家金钱变化
        DeskUserChange, //坐下玩家信息改变
        UserMoneyChange, //玩家钱变了 自己的刷新自己的    其他人刷他人的

        ChipsNumChange, //筹码数量
        ChipStateChange, //筹码状态改变

        CurrentTime,
        StateChange, //房间状态改变
        HistoryChange, //路子数据状态改变
        ShowOldChips, //显示老筹码
        ShowOldPoker, //显示老牌面

        ShowDeskResult, // 显示开牌结果
        ShowDeskBetNum,  // 显示桌子筹码数量
        RefreshMyMoney, // 自己玩家金钱
        MyBet,  // 自己玩家 下注数据
    }
}
