/*
 * Gives the game's own names to ProtocolID values, split into a server-to-client set and a
 * client-to-server set. Callers cast a member to uint, as in (uint)SUB_C_MESSAGE.SUB_C_DAXIAO, to
 * get the ID passed to SendData.
 */
namespace WaterMargin
{
    /// <summary>
    /// 服务器消息 (values from ProtocolID).
    /// </summary>
    public enum RecvMessage : uint
    {
        ASS_GAME_BEGIN = ProtocolID.ASS_S_GAME_BEGIN,
        Play_AddBetResult = ProtocolID.ASS_S_BUY_COIN_RESULT,
        Play_AddScoreResult = ProtocolID.ASS_S_ADD_NOTE_RESULT,
        Play_ReshScroll = ProtocolID.ASS_S_ROLL_RESULT,
        Play_Mary = ProtocolID.SUB_S_MALI_START,
        Play_BiBei = ProtocolID.SUB_S_GETBIBEI_RESULT,
        Play_WinScore = ProtocolID.ASS_S_GETSCORE_RESULT,
        Play_Big = ProtocolID.ASS_S_BIBEI_RESULT,
        Super_Sys_Update_Data = ProtocolID.S_C_SUPER_UPDATE_USER,
        Super_Sys_Update_Control_Data = ProtocolID.S_C_SUPER_UPDATE_USER_CONTROL,
        Super_Sys_Update_Back = ProtocolID.S_C_SUPER_ONLINE_UI,
    }

    /// <summary>
    /// 客户端消息 (values from ProtocolID).
    /// </summary>
    public enum SUB_C_MESSAGE : uint
    {
        SUB_C_ADD_SCORE = ProtocolID.ASS_C_ADD_NOTE,
        SUB_C_START_ROLL = ProtocolID.ASS_C_START_ROLL,
        SUB_C_BIBEI = ProtocolID.ASS_C_GET_BIBEI,
        SUB_C_QUXIAO = ProtocolID.ASS_C_GET_SCORE,
        /// <summary>
        /// The double-up guess from BigOrSmallControl goes out under this member, whose value is
        /// ASS_C_BIBEI, not under SUB_C_BIBEI.
        /// </summary>
        SUB_C_DAXIAO = ProtocolID.ASS_C_BIBEI,
        SUB_C_SYNC_GAME = ProtocolID.ASS_CS_SYNC_GAMEDATA,
    }
}
