/*
 * Reward item kinds. Gold is the only member, with value 0.
 */
namespace Roulette
{
	public enum ItemType
	{
		Gold
	}
}
