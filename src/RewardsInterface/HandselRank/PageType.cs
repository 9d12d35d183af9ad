/*
 * Page selector starting at 1, so the default value 0 names no member.
 */
namespace RewardsInterface.HandselRank
{
	public enum PageType
	{
		kPageThisWeek = 1,
		kPagePreWeek,
		kPageUnknow
	}
}
