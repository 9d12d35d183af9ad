/*
 * Keeps the player list and banker list pages in step with dispatcher events: opening either page,
 * refreshing the current banker, the banker queue and the player list, and showing robot banker
 * data and the required banker money. Both PlayerListBtnClick and OpenPlayerListPanel open the
 * player page. RobotZhuang is also handled by ZhuangMediator, so a robot banker updates both
 * views. Most handlers cast their payload directly, so a wrong type throws. RefreshUserList is the
 * exception: it ignores anything that is not a player list.
 */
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
			// This event key comes from UserAction, not ViewEvent.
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
        void HandleZhuangRequireMoney(object payload)
        {
            // The payload must be a boxed long.
            view.ShowZhuangRequireMoney((long)payload);
        }
        void HandlRobotMoney(object payload)
        {
            view.RefreshRobotMoney((long)payload);
        }
        void HandleRobotZhuang(object payload)
        {
            RobotInfo Robot = (RobotInfo)payload;
            // Only the name, money and icon index are passed to the view.
            view.SetZhuangRobotInfo(Robot.name, Robot.money, Robot.iconIndex);
        }


        void RefreshUserList(object payload)
		{
			List<RoomInterface.RoomPlayer> RoomPlayers = payload as List<RoomInterface.RoomPlayer>;
			if (RoomPlayers != null)
			{
				// The list is copied to an array for the page, and its count is shown as the
				// player number.
				view.InitPlayerPage(RoomPlayers.ToArray());
				view.SetPlayerCount(RoomPlayers.Count);
			}
		}
		//给上庄ui展示当前庄家的信息
		void RefreshZhuangInPage(object payload)
		{
			// The payload must be a boxed byte. A boxed int throws InvalidCastException.
			byte zhuangIndex = (byte)payload;
			view.SetZhuangInfo(zhuangIndex);
		}

		//打开玩家列表的展示界面
        private void OpenPlayerList(object payload)
		{
			view.ShowPage(UserPageType.userPage);
		}
		//打开庄家列表
        private void OpenZhuangList(object payload)
		{
			view.ShowPage(UserPageType.zhuangPage);
		}
		//刷新庄家列表
        private void RefreshZhuanglist(object payload)
		{
			// Element 0 is shown as the current banker and the rest fill the banker page. Example:
			// {4, 1, 6} shows banker 4 and lists 1 and 6. RemoveAt changes the sender's list,
			// which loses its first entry. A null payload throws NullReferenceException, and an
			// empty list throws ArgumentOutOfRangeException.
			List<byte> players = payload as List<byte>;
			{
				view.SetZhuangInfo(players[0]);
				players.RemoveAt(0);
				view.InitZhuangPage(players.ToArray());
			}
		}
	}
}
