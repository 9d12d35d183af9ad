/*
 * Static settings shared across the game, filled by GameLogicTable.InitGameState.
 */
namespace XSHZ
{
    using System.Runtime.CompilerServices;

    public class GameConfig
    {
        public static bool IsAuto = false;
        public static int[] TotalBets = new int[0x1f];
        public static int MinScore = 0;
        public static int MaxScore = 0;
        public static int PerStep = 0;
        public static GameState currentState = GameState.Wait;
        public static int LineCount = 30;
    }
}
