/*
 * Sixteen members with no explicit values, running from BeginData = 0 to GameStationShowResult =
 * 15.
 */
namespace HundredBeef
{
	public enum DataEventID
	{
		BeginData,
		KaiPai,
		Result,
		IsSuperUser,
		DengDai,
		SuperSet,
		XiaZhu,
		ShangZhuang,
		AwardInfoEx,
		BankCheckOutIn,
		ChangeNt,
		CardPoint,
		GameStationBase,
		GameStationBet,
		GameStationOpenCard,
		GameStationShowResult
	}
}
