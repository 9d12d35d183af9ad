/*
 * Defines the GoldenDragon game-state byte codes and the event IDs that number GoldenDragon game
 * events.
 */
namespace GoldenDragon
{
    /// <summary>
    /// Backed by byte so a value fits a one-byte state field; the play codes jump from 21 to 23,
    /// leaving 22 unused.
    /// </summary>
    public enum GameState : byte
    {
        GS_WAIT_SETGAME = 0,		//设置状态
        GS_WAIT_ARGEE = 1,		//等待开始


        //线控部分====================================
        GS_PLAY_GAME = 20,		//游戏
        GS_WAIT_BACK = 21,        //等待机器返回数据
        GS_WAIT_NEXT = 23,		//等待下一盘开始
    }


    /// <summary>
    /// Values count up from 0: Game_Start_Play is 4 and Game_StockResult is 8.
    /// </summary>
    public enum GameEventID
    {
        GameBeginBet = 0,
        Game_agree,
        Game_RollResultBack,
        Game_Begin,
        /// <summary>
        /// 开始夺宝
        /// </summary>
        Game_Start_Play,
        Game_Start_BiBei,
        Game_PondRefresh,
        Game_BiBeiResult,
        Game_StockResult
    }
}
