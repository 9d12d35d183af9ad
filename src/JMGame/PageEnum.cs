/*
 * Six members numbered implicitly from JewelsMazeView = 0 to WinTypeView = 5.
 */
namespace JMGame
{
	public enum PageEnum
	{
		JewelsMazeView,
		HelpPanelView,
		BetPanelView,
		RewardPanelView,
		GamePLayView,
		WinTypeView
	}
}
