/*
 * Game-master event IDs: InitRoom is 21474837 and InitDetailInfo follows at 21474838.
 */
namespace GameMaster
{
    public enum GMEvent
    {
        InitRoom = 21474837,
        InitDetailInfo,
    }
}
