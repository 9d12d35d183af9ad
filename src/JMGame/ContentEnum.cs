/*
 * Three members numbered implicitly from 0 to 2 in declaration order.
 */
namespace JMGame
{
	public enum ContentEnum
	{
		JewelsMazeContent,
		BetPanelContent,
		GamePlayContent
	}
}
