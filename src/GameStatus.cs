/// <summary>
/// Holds mutable run and connection state: run state, previous run state, room state,
/// login-elsewhere flag, two reconnect counters and a quit-panel flag. Reset returns to InLogin,
/// zeroes both counters and sets ClosePlatformSocketSelf true, but leaves preState unchanged.
/// </summary>
public class GameStatus
{
    public BLMGameRunState preState;

    public BLMGameRunState RunningState;

    public BLMRoomState RoomState;

    public bool IsAccountLoginOther;

    public bool ClosePlatformSocketSelf;

    public ushort RoomReConnectTimes;

    public ushort PlatFormConnectTimes;

    public bool IsShowingQuitPanel;

    public GameStatus()
    {
        RunningState = BLMGameRunState.Initialize;
        RoomState = BLMRoomState.kUnConnect;
        IsAccountLoginOther = false;
    }

    public void Reset()
    {
        RunningState = BLMGameRunState.InLogin;
        RoomState = BLMRoomState.kUnConnect;
        IsAccountLoginOther = false;
        ClosePlatformSocketSelf = true;
        RoomReConnectTimes = 0;
        PlatFormConnectTimes = 0;
        IsShowingQuitPanel = false;
    }
}
