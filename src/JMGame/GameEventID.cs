/*
 * Thirteen members numbered implicitly from GameBeginBet = 0 through ViewToView_ShowWinScore = 12.
 */
namespace JMGame
{
	public enum GameEventID
	{
		GameBeginBet,
		Game_agree,
		Game_RollResultBack,
		Game_Begin,
		Game_Start_Play,
		Game_NoteResult,
		Game_Result,
		ViewProperty_UserMoney,
		ViewProperty_SingleBet,
		viewproperty_WinMoney,
		ContentToView_GamePlay,
		ViewToView_Award,
		ViewToView_ShowWinScore
	}
}
