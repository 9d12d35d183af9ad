/*
 * Updates the banker panel when the banker changes, when there is no banker, and when a robot
 * takes the banker seat.
 */
using UnityEngine;

namespace RALNEVO
{
	/// <summary>
    ///  上庄界面的Mediator，上庄界面的交互都关联这里 
	/// </summary>
	public class ZhuangMediator : MediatorBehaviour<ZhuangView>
	{
		protected override void AddListener()
		{
			base.AddListener();
			//庄家变更事件
			Dispatcher.Instance.AddListener(ViewEvent.ZhuangChange, ShowZhuang);
			Dispatcher.Instance.AddListener(ViewEvent.NoZhuang, ShowNoZhuang);

            //Robot
            Dispatcher.Instance.AddListener(ViewEvent.RobotZhuang, HandleRobotZhuang);
        }


		protected override void RemoveListener()
		{
			base.RemoveListener();
			Dispatcher.Instance.RemoveListener(ViewEvent.ZhuangChange, ShowZhuang);
            Dispatcher.Instance.RemoveListener(ViewEvent.NoZhuang, ShowNoZhuang);

            //Robot
            Dispatcher.Instance.RemoveListener(ViewEvent.RobotZhuang, HandleRobotZhuang);
        }
        //机器人上庄时显示庄家信息
        void HandleRobotZhuang(object payload)
        {
            // Only the name and icon index are passed on. Money goes to UserListPageView through
            // its own handler.
            RobotInfo Robot = (RobotInfo)payload;
            view.SetZhuangForRobot(Robot.name, Robot.iconIndex);
        }

        private void ShowNoZhuang(object payload)
		{
			view.NoZhuangInfo();
		}

		private void ShowZhuang(object payload)
		{
			// The payload must be a RoomInterface.RoomPlayer, or the cast throws.
			RoomInterface.RoomPlayer roomPlayerDate = (RoomInterface.RoomPlayer)payload;
            view.SetZhuangInfo(roomPlayerDate);
		}
	}
}
