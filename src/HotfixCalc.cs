/// <summary>
/// The calculator handed to Lua through TestOutDelegate.
/// </summary>
public class HotfixCalc
{
}
