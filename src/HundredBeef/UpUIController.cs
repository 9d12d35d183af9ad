/*
 * Resets the chosen chip type to -1, then quits play with the logic table's DestroySelf and the
 * in-room state.
 */
namespace HundredBeef
{
    /// <summary>
    /// 上方按钮: 返回大厅
    /// </summary>
    public class UpUIController : SingletonMono<UpUIController>
    {
        public void SurReturnHall()
        {
            HBBetUI.ChosenChouMaType = -1;
            GameController.Instance.RoomContent.QuitPlayGame(GameLogicTable.Instance.DestroySelf, BLMGameRunState.InRoom);
        }
    }
}
