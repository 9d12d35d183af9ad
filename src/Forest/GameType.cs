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
    /// 历史记录图片编号 (THistory.byHistoryPic): the icon by range and the background by the
    /// name's last letter (Forest_ShowHistoryRecord); names as AwardResult's (tz 兔子, hz 猴子,
    /// xm 熊猫, sz 狮子, j 金, c 三元).
    /// </summary>
    public enum AwardRecordType : byte
    {
        ar_light = 0,
        ar_hz_r, ar_hz_g, ar_hz_y, ar_hz_c,
        ar_jhz_r, ar_jhz_g, ar_jhz_y,
        ar_sz_r, ar_sz_g, ar_sz_y, ar_sz_c,
        ar_jsz_r, ar_jsz_g, ar_jsz_y,
        ar_tz_r, ar_tz_g, ar_tz_y, ar_tz_c,
        ar_jtz_r, ar_jtz_g, ar_jtz_y,
        ar_xm_r, ar_xm_g, ar_xm_y, ar_xm_c,
        ar_jxm_r, ar_jxm_g, ar_jxm_y,
        ar_all_r, ar_all_g, ar_all_y,
    }
}
