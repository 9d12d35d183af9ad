namespace HundredBeef
{
    public enum GameState : byte
    {

        GS_WAIT_SETGAME,	//	设置状态;
        GS_WAIT_AGREE,		//	等待玩家开始状态;
        /// <summary>
        /// Explicit 20 aligns with server state codes; later members follow as 21, 22, 23, 24.
        /// </summary>
        GS_FREE = 20,		//	空闲时间状态;
        GS_BET,				//游戏下注状态游戏中
        GS_SEND_CARD,		//	派发扑克;
        GS_PLAY_GAME,		//	游戏开始;
        GS_WAIT_NEXT,		//	等待下一盘开始;
    }
}
