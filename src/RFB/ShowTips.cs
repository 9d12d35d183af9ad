/*
 * Betting-phase tips with implicit values 0 to 2, so reordering members changes their values.
 */
namespace RFB
{
	public enum ShowTips
	{
		StartBet,
		EndBet,
		NoBet
	}
}
