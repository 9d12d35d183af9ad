namespace Forest
{
    /// <summary>
    /// 开奖环节 (T_SC_Result.bySetpType, THistory.byChildStep)
    /// </summary>
    public enum GameType : byte
    {
        GS_CHILD_NORMAL = 0,        //普通
        GS_CHILD_SEND_LAMP = 1,     //送灯
        GS_CHILD_LINGHTNING = 2,    //闪电(倍数)
        GS_CHILD_BIG_THREE = 3,     //大三元
        GS_CHILD_BIG_FOUR = 4,      //大四喜
        GS_CHILD_HANDSEL = 5,       //彩金
    }

    /// <summary>
    /// 历史记录图片编号 (THistory.byHistoryPic)
    /// </summary>
    public enum AwardRecordType : byte
    {
    }
}
