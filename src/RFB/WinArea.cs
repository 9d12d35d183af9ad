/*
 * Winning areas, numbered 0 to 4 by declaration order.
 */
namespace RFB
{
	public enum WinArea
	{
		BlackArea,
		RedArea,
		BlackCenter,
		RedCenter,
		CenterArea
	}
}
