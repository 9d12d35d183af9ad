/// <summary>
/// Global screen adaptation mode read by the adapter components; it is one of the three constants
/// and defaults to stretching.
/// </summary>
public class ScreenAdaptConfig
{
    public static int AdapteStyle
    {
        get { return _AdapteStyle; }
        set { _AdapteStyle = value; }
    }

    private static int _AdapteStyle = kScreenStretching;
    public const int kScreenNone = 0;
    public const int kScreenOriginal = 1;
    public const int kScreenStretching = 2;
}
