namespace FruitsSlot
{
    /// <summary>
    /// Round phases kept in GameConfig.GameState (same numbers as GameConfig.FruitsSlotState).
    /// </summary>
    public class FruitsSlotEnum
    {
        public enum GameState
        {
            Wait = 1,
            GameBegin = 2,
            RollScroll = 3,
            GameResult = 4,
            GameOver = 5,
            MaryGame = 6,
        }
    }

    /// <summary>
    /// Reel item stop timers: the five Hide timers stop a column and report it, noTimer stops silently.
    /// </summary>
    public enum CreateTimer
    {
        noTimer = 0,
        firstHide = 1,
        secondHide = 2,
        thirdHide = 3,
        fourthHide = 4,
        fifthHide = 5,
    }

    /// <summary>
    /// Ids and values for collecting a win.
    /// </summary>
    public class GameEnum
    {
        public class GameEnums
        {
            public enum EGetScoreType
            {
                EGST_OK = 1,
            }

            public enum SendPlayID
            {
                C_GetWinScore = ProtocolID.ASS_C_GET_SCORE,
            }
        }
    }
}
