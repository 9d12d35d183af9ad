/*
 * Same name and PlayerCount value as HundredBeef.GameConst, so the namespace decides which one is
 * used.
 */
namespace JMGame
{
	public struct GameConst
	{
		public const int PlayerCount = 180;
	}
}
