namespace HallDefine
{
    /// <summary>
    /// 大厅主消息ID
    /// The hall's game-record broadcast uses the same ids as the room's
    /// (RoomInterface.ProtocolID.MDM_GR_Broadcast).
    /// </summary>
    public enum HALL_MAINID : uint
    {
        MDM_GP_Broadcast = 117,
    }
}
