namespace HallDefine
{
    /// <summary>
    /// 大厅辅助消息ID
    /// </summary>
    public enum HALL_ASSID : uint
    {
        ASS_GP_Broadcast_GameRecord = 1,
    }
}
