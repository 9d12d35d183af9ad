/*
 * Assistant IDs for the messages exchanged with the game server.
 */
namespace XSHZ
{
    using System.Runtime.CompilerServices;

    public class GameProtocol
    {
        public const int ASS_BE_CONTINUE_REMOVE = 0x39;
        public const int ASS_BE_GAME_BEGIN = 0x37;
        public const int ASS_BE_INTO_FREE = 0x3a;
        public const int ASS_SC_CONTINUE_RESULT = 0x3b;
        public const int ASS_SC_ROLL_RESULT = 0x38;
        public const int ASS_SC_UPDATE_MONEY = 3;
        public const int ASS_SC_UPDATE_MONEY_END = 3;
    }
}
