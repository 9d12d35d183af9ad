namespace JMGame
{
	/// <summary>
	/// Round phases as stored in GameConfig.GameState (same values as GameConfig.JewelsGameStateEnum).
	/// </summary>
	public enum EGameState
	{
		Wait = 1,
		Bet = 2,
		Playing = 3,
		Result = 4,
		Finish = 5
	}
}
