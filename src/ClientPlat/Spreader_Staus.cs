/*
 * Spreader status codes, running from -1 (none) through 2 (failed).
 */
namespace ClientPlat
{
    public enum Spreader_Staus
    {
        Spreader_Status_NO = -1,

        Spreader_Status_ING = 0,

        Spreader_Status_Success = 1,

        Spreader_Status_Failed = 2
    };
}
