using System.Collections.Generic;
using UnityEngine;

namespace RALNEVO
{
	/// <summary>
    /// 用来管理UserListPage上的所有界面跟新跟新，用来传递消息给业务逻辑部分
	/// </summary>
	public class UserListPageMediator : MediatorBehaviour<UserListPageView>
	{
		protected override void AddListener()
		{
			base.AddListener();
			//刷新庄列表
			Dispatcher.Instance.AddListener(ViewEvent.RefreshZhuangList, RefreshZhuanglist);
			//庄列表读取
			Dispatcher.Instance.AddListener(ViewEvent.ZhuangListBtnClick, OpenZhuangList);
			//打开玩家列表
			Dispatcher.Instance.AddListener(ViewEvent.PlayerListBtnClick, OpenPlayerList);
			//openplayerpage
			Dispatcher.Instance.AddListener(ViewEvent.OpenPlayerListPanel, OpenPlayerList);
			//initZhuang
			Dispatcher.Instance.AddListener(ViewEvent.RefreshZhuangInPage, RefreshZhuangInPage);
			// This listens for a user-action event rather than a view event, so the payload is the
			// raw list of room players.
			Dispatcher.Instance.AddListener(UserAction.USER_LIST_CHANGE, RefreshUserList);
            //robotins
            Dispatcher.Instance.AddListener(ViewEvent.RobotZhuang, HandleRobotZhuang);
            //robotmoney
            Dispatcher.Instance.AddListener(ViewEvent.RefreshRobotMoney, HandlRobotMoney); ;
            //onNtData
            Dispatcher.Instance.AddListener(ViewEvent.ShowZhuangRequireMoney, HandleZhuangRequireMoney); ;
        }


		protected override void RemoveListener()
		{
			base.RemoveListener();
			Dispatcher.Instance.RemoveListener(ViewEvent.RefreshZhuangList, RefreshZhuanglist);
			Dispatcher.Instance.RemoveListener(ViewEvent.ZhuangListBtnClick, OpenZhuangList);
			Dispatcher.Instance.RemoveListener(ViewEvent.PlayerListBtnClick, OpenPlayerList);
			Dispatcher.Instance.RemoveListener(ViewEvent.OpenPlayerListPanel, OpenPlayerList);
			Dispatcher.Instance.RemoveListener(ViewEvent.RefreshZhuangInPage, RefreshZhuangInPage);
			Dispatcher.Instance.RemoveListener(UserAction.USER_LIST_CHANGE, RefreshUserList);
            //robotins
            Dispatcher.Instance.RemoveListener(ViewEvent.RobotZhuang, HandleRobotZhuang);
            //robotmoney
            Dispatcher.Instance.RemoveListener(ViewEvent.RefreshRobotMoney, HandlRobotMoney);
            //onNtData
            Dispatcher.Instance.RemoveListener(ViewEvent.ShowZhuangRequireMoney, HandleZhuangRequireMoney);
        }
        void HandleZhuangRequireMoney(object arg0)
        {
            view.ShowZhuangRequireMoney((long)arg0);
        }
        void HandlRobotMoney(object arg0)
        {
            view.RefreshRobotMoney((long)arg0);
        }
        void HandleRobotZhuang(object arg0)
        {
            RobotInfo Robot = (RobotInfo)arg0;
            view.SetZhuangRobotInfo(Robot.name, Robot.money, Robot.iconIndex);
        }


        void RefreshUserList(object arg0)
		{
			// The list is copied to an array before it reaches the view, and the count shown comes
			// from the same list.
			List<RoomInterface.RoomPlayer> RoomPlayers = arg0 as List<RoomInterface.RoomPlayer>;
			if (RoomPlayers != null)
			{
				view.InitPlayerPage(RoomPlayers.ToArray());
				view.SetPlayerCount(RoomPlayers.Count);
			}
		}
		//给上庄ui展示当前庄家的信息
		void RefreshZhuangInPage(object arg0)
		{
			byte zhuangIndex = (byte)arg0;
			view.SetZhuangInfo(zhuangIndex);
		}

		//打开玩家列表的展示界面
        private void OpenPlayerList(object arg0)
		{
			view.ShowPage(UserPageType.userPage);
		}
		//打开庄家列表
        private void OpenZhuangList(object arg0)
		{
			view.ShowPage(UserPageType.zhuangPage);
		}
		//刷新庄家列表
        private void RefreshZhuanglist(object arg0)
		{
			// The first byte is the current banker, and the rest are the waiting banker list. This
			// removes the first entry from the list passed in, so the sender's list is changed. An
			// empty or null list throws.
			List<byte> players = arg0 as List<byte>;
			{
				view.SetZhuangInfo(players[0]);
				players.RemoveAt(0);
				view.InitZhuangPage(players.ToArray());
			}
		}
	}
}
