/*
 * Groups integer error codes as public constants, numbered consecutively from 100 to 109, covering
 * account, room, user data and phone errors.
 */
namespace Global
{
    public class ErrorCode
    {
        public const int ERROR_ACCOUNT_NO_LOGIN = 100;
        public const int ERROR_ACCOUNT_LIFE_INVALID = 101;
        public const int ERROR_ROOM_INVALID = 102;
        public const int ERROR_ACCOUNT_NOT = 103;
        public const int ERROR_ACCOUNT_Password = 104;
        public const int ERROR_ACCOUNT_NOT_LOGIN = 105;
        public const int ERROR_ACCOUNT_Device = 106;
        public const int ERROR_USER_DATA_ERROR = 107;
        public const int ERROR_PHONE_ERROR = 108;
        public const int ERROR_PHONE_TEST_CODE_ERROR = 109;
    }
}
