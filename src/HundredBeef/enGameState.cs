namespace HundredBeef
{
    /// <summary>
    /// GameConfig.iState 的取值
    /// </summary>
    public enum enGameState
    {
        /// <summary>
        /// Values start at 20, matching the child names StateUI looks for.
        /// </summary>
        enGameState_Free = 20,      //空闲
        enGameState_XiaZhu = 21,    //下注
        enGameState_KaiPai = 22,    //开牌
        enGameState_JieSuan = 23,   //结算
    }
}
