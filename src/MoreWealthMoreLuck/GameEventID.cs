/*
 * Lists the game's events without explicit values, so each member's number is its position:
 * GameBeginBet is 0 and Game_PondUserListResult is 14. Members from ScreenView_UserScore onward
 * (15 and up) are local events. Inserting or removing any member renumbers every member after it.
 */
using JMGame;
using MoreWealthMoreLuck;
using UnityEngine;

namespace MoreWealthMoreLuck
{
    public enum GameEventID
    {
        GameBeginBet,

        Game_agree,
        Game_RollResultBack,
        Game_Begin,
        Game_Start_Play,
        Game_Start_BiBei,
        Game_PondRefresh,

        Game_BiBeiResult,

        //控制服盈利值
        Game_StockResult,

        //玩家赢钱结果
        Game_PondWinUserResult,
        Game_UserJionResult,
        Game_UserUpResult,
        Game_AddBetResult,

        //玩家金币刷新包
        Game_UpUserMoney,

        Game_PondUserListResult,

        //以下为本地事件定义
        ScreenView_UserScore,
        ScreenView_CurrentPond,
        ScreenView_FrontPond,
        ScreenView_AwardTime,
        ScreenView_Lines,
        ScreenView_BetSingleRate,
        ScreenView_BetTotalRate,
        ScreenView_WinScore,
        ScreenView_FreeCounts,

        Secondary_WinPanel,
        Seconfary_HelpPanel,
        Secondary_RankPanel,

        CVAddPlayer,
        CVRemovePlayer,
        CVUpdateUserMoney,
        CVLines,
        CVUpdatePond,
        CVWinPosAnim
    }
}
